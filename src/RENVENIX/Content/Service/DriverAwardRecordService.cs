namespace RENVENIX.Content.Service
{
    public class DriverAwardRecordService
    {
    }
}
