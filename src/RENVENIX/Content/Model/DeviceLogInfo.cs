namespace RENVENIX.Content.Model
{
    public class DeviceLogInfo
    {
    }
}
