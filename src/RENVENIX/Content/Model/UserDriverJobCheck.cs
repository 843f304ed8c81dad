namespace RENVENIX.Content.Model
{
    public class UserDriverJobCheck
    {
    }
}
