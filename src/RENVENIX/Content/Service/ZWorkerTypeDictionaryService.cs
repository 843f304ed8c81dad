namespace RENVENIX.Content.Service
{
    public class ZWorkerTypeDictionaryService
    {
    }
}
