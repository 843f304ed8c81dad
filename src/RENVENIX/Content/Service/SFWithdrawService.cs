namespace RENVENIX.Content.Service
{
    public class SFWithdrawService
    {
    }
}
