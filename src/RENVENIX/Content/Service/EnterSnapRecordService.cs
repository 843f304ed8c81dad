namespace RENVENIX.Content.Service
{
    public class EnterSnapRecordService
    {
    }
}
