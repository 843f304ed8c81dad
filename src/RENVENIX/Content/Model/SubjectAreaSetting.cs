namespace RENVENIX.Content.Model
{
    public class SubjectAreaSetting
    {
    }
}
