namespace RENVENIX.Content.Model
{
    public class Feedback
    {
    }
}
