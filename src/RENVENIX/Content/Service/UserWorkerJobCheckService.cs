namespace RENVENIX.Content.Service
{
    public class UserWorkerJobCheckService
    {
    }
}
