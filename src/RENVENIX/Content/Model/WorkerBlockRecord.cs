namespace RENVENIX.Content.Model
{
    public class WorkerBlockRecord
    {
    }
}
