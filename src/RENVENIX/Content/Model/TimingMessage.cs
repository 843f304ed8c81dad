namespace RENVENIX.Content.Model
{
    public class TimingMessage
    {
    }
}
