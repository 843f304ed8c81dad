namespace RENVENIX.Content.Service
{
    public class QuestionCategoryService
    {
    }
}
