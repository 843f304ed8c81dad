namespace RENVENIX.Content.Model
{
    public class CarPushAreaSetting
    {
    }
}
