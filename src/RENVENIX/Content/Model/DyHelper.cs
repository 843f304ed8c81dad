namespace RENVENIX.Content.Model
{
    public class DyHelper
    {
    }
}
