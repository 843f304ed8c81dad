namespace RENVENIX.Content.Service
{
    public class PhotoRecordService
    {
    }
}
