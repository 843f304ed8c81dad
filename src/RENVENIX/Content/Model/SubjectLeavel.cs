namespace RENVENIX.Content.Model
{
    public class SubjectLeavel
    {
    }
}
