namespace WxPayAPI
{
    public class WxPayData
    {
    }
}
