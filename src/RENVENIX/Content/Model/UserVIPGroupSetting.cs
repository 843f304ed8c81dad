namespace RENVENIX.Content.Model
{
    public class UserVIPGroupSetting
    {
    }
}
