namespace RENVENIX.Content.Model
{
    public class UserLeavelCorrelation
    {
    }
}
