namespace RENVENIX.Content.Service
{
    public class PreSendDiscountRecordService
    {
    }
}
