namespace WxPayAPI
{
    public class MiniProgramPay
    {
    }
}
