namespace RENVENIX.Content.Service
{
    public class SubjectQuestionService
    {
    }
}
