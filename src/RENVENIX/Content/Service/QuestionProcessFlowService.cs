namespace RENVENIX.Content.Service
{
    public class QuestionProcessFlowService
    {
    }
}
