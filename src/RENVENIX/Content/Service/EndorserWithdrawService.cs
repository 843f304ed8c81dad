namespace RENVENIX.Content.Service
{
    public class EndorserWithdrawService
    {
    }
}
