namespace RENVENIX.Content.Model
{
    public class ApplicationUpdateSetting
    {
    }
}
