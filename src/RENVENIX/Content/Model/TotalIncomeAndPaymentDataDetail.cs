namespace RENVENIX.Content.Model
{
    public class TotalIncomeAndPaymentDataDetail
    {
    }
}
