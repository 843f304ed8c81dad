namespace RENVENIX.Content.Model
{
    public class DriverValidateSetting
    {
    }
}
