namespace RENVENIX.Content.Model
{
    public class DriverSignInRecord
    {
    }
}
