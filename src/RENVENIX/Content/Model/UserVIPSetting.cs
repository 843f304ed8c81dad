namespace RENVENIX.Content.Model
{
    public class UserVIPSetting
    {
    }
}
