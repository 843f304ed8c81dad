namespace RENVENIX.Content.Model
{
    public class DriverSchoolSetting
    {
    }
}
