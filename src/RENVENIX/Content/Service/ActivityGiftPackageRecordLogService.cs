namespace RENVENIX.Content.Service
{
    public class ActivityGiftPackageRecordLogService
    {
    }
}
