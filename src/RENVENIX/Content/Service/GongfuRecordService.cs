namespace RENVENIX.Content.Service
{
    public class GongfuRecordService
    {
    }
}
