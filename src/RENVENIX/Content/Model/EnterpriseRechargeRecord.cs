namespace RENVENIX.Content.Model
{
    public class EnterpriseRechargeRecord
    {
    }
}
