namespace RENVENIX.Content.Service
{
    public class ManagerLogService
    {
    }
}
