namespace RENVENIX.Content.Service
{
    public class WithdrawService
    {
    }
}
