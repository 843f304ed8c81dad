namespace RENVENIX.Content.Service
{
    public class DriverSignInRecordService
    {
    }
}
