namespace RENVENIX.Content.Model
{
    public class UserWorkerJobCheck
    {
    }
}
