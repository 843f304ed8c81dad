namespace WxPayAPI
{
    public class WxPayConfig
    {
    }
}
