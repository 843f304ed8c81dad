namespace RENVENIX.Content.Service
{
    public class ReminderService
    {
    }
}
