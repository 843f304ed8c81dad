namespace RENVENIX.Content.Service
{
    public class WorkerBlockRecordService
    {
    }
}
