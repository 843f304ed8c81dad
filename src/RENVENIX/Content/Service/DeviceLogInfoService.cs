namespace RENVENIX.Content.Service
{
    public class DeviceLogInfoService
    {
    }
}
