namespace RENVENIX.Content.Model
{
    public class QuestionProcessFlow
    {
    }
}
