namespace RENVENIX.Content.Service
{
    public class BondWithdrawService
    {
    }
}
