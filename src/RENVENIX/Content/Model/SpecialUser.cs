namespace RENVENIX.Content.Model
{
    public class SpecialUser
    {
    }
}
