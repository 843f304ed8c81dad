namespace RENVENIX.Content.Service
{
    public class CustomerCenterQuestionRecordService
    {
    }
}
