namespace RENVENIX.Content.Model
{
    public class UserPartner
    {
    }
}
