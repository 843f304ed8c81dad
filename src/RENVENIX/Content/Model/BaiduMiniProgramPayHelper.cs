namespace RENVENIX.Content.Model
{
    public class BaiduMiniProgramPayHelper
    {
    }
}
