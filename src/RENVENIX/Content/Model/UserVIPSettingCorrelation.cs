namespace RENVENIX.Content.Model
{
    public class UserVIPSettingCorrelation
    {
    }
}
