namespace RENVENIX.Content.Service
{
    public class FeedbackService
    {
    }
}
