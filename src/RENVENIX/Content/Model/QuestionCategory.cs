namespace RENVENIX.Content.Model
{
    public class QuestionCategory
    {
    }
}
