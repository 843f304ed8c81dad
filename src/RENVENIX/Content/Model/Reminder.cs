namespace RENVENIX.Content.Model
{
    public class Reminder
    {
    }
}
