namespace RENVENIX.Content.Service
{
    public class IncomeAndPaymentDetailService
    {
    }
}
