namespace RENVENIX.Content.Model
{
    public class SubjectQuestion
    {
    }
}
