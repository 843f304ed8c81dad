namespace RENVENIX.Content.Model
{
    public class CarAreaSetting
    {
    }
}
