namespace RENVENIX.Content.Model
{
    public class AccountLog
    {
    }
}
