namespace WxPayAPI
{
    public class WxAppApiPay
    {
    }
}
