namespace RENVENIX.Content.Model
{
    public class ActivityCollaborateSetting
    {
    }
}
