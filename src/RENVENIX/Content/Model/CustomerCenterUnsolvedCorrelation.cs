namespace RENVENIX.Content.Model
{
    public class CustomerCenterUnsolvedCorrelation
    {
    }
}
