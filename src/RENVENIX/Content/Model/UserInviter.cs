namespace RENVENIX.Content.Model
{
    public class UserInviter
    {
    }
}
