namespace RENVENIX.Content.Model
{
    public class AvgExpend
    {
    }
}
