namespace RENVENIX.Content.Service
{
    public class WorkerWithdrawService
    {
    }
}
