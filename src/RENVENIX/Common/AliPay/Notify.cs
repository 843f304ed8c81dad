namespace RENVENIX.Common.AliPay
{
    public class Notify
    {
    }
}
