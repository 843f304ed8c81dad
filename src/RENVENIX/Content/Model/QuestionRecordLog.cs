namespace RENVENIX.Content.Model
{
    public class QuestionRecordLog
    {
    }
}
