namespace RENVENIX.Content.Model
{
    public class SubjectCategory
    {
    }
}
