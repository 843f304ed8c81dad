namespace RENVENIX.Content.Service
{
    public class TimingMessageService
    {
    }
}
