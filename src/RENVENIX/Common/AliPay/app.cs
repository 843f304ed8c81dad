namespace RENVENIX.Common.AliPay
{
    public class app
    {
    }
}
