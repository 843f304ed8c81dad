namespace RENVENIX.Content.Model
{
    public class UserVIPItemSetting
    {
    }
}
