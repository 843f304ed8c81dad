namespace RENVENIX.Content.Model
{
    public class OfficialEventsSetting
    {
    }
}
