namespace RENVENIX.Content.Model
{
    public class DriverOrderAwardSetting
    {
    }
}
