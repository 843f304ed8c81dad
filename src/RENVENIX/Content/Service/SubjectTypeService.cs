namespace RENVENIX.Content.Service
{
    public class SubjectTypeService
    {
    }
}
