namespace RENVENIX.Content.Model
{
    public class UserCorrelationByEndrserId
    {
    }
}
