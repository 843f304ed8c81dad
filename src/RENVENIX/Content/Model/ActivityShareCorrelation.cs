namespace RENVENIX.Content.Model
{
    public class ActivityShareCorrelation
    {
    }
}
