namespace RENVENIX.Content.Model
{
    public class PointHelper
    {
    }
}
