namespace RENVENIX.Content.Model
{
    public class UserVIPGroupSettingCorrelation
    {
    }
}
