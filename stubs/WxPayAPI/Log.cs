namespace WxPayAPI
{
    public class Log
    {
    }
}
