namespace RENVENIX.Content.Model
{
    public class EnterpriseCorrelation
    {
    }
}
