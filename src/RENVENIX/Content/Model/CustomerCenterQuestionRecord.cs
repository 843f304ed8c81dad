namespace RENVENIX.Content.Model
{
    public class CustomerCenterQuestionRecord
    {
    }
}
