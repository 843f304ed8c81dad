namespace RENVENIX.Content.Model
{
    public class ActivityManJianSetting
    {
    }
}
