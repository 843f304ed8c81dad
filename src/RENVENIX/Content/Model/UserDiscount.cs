namespace RENVENIX.Content.Model
{
    public class UserDiscount
    {
    }
}
