namespace RENVENIX.Content.Service
{
    public class DriverValidateHistoryRecordService
    {
    }
}
