namespace RENVENIX.Content.Service.Ext
{
    public class UserBlockRecordService
    {
    }
}
