namespace RENVENIX.Content.Service
{
    public class EnterpriseRechargeRecordService
    {
    }
}
