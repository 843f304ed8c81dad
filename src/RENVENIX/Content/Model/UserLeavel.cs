namespace RENVENIX.Content.Model
{
    public class UserLeavel
    {
    }
}
