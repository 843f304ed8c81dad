namespace RENVENIX.Content.Model
{
    public class ActivityShare
    {
    }
}
