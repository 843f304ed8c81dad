namespace RENVENIX.Content.Service
{
    public class CustomerCenterQuestionService
    {
    }
}
