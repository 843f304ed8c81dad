namespace RENVENIX.Content.Service
{
    public class PushOrderRecordLogService
    {
    }
}
