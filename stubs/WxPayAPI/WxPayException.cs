namespace WxPayAPI
{
    public class WxPayException
    {
    }
}
