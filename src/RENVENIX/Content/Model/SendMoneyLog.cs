namespace RENVENIX.Content.Model
{
    public class SendMoneyLog
    {
    }
}
