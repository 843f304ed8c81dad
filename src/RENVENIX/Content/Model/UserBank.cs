namespace RENVENIX.Content.Model
{
    public class UserBank
    {
    }
}
