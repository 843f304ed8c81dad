namespace RENVENIX.Content.Model
{
    public class SubjectType
    {
    }
}
