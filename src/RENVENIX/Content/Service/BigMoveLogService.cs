namespace RENVENIX.Content.Service
{
    public class BigMoveLogService
    {
    }
}
