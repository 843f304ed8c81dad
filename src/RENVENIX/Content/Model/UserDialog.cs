namespace RENVENIX.Content.Model
{
    public class UserDialog
    {
    }
}
