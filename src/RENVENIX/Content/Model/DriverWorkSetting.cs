namespace RENVENIX.Content.Model
{
    public class DriverWorkSetting
    {
    }
}
