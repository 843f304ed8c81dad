namespace RENVENIX.Content.Model
{
    public class DisountGroupCorrelation
    {
    }
}
