namespace RENVENIX.Content.Service
{
    public class SubjectService
    {
    }
}
