namespace RENVENIX.Content.Service
{
    public class QuestionRecordLogService
    {
    }
}
