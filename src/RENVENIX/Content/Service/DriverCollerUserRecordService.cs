namespace RENVENIX.Content.Service
{
    public class DriverCollerUserRecordService
    {
    }
}
