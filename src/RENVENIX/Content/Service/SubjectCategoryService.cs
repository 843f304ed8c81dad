namespace RENVENIX.Content.Service
{
    public class SubjectCategoryService
    {
    }
}
