namespace RENVENIX.Content.Model
{
    public class Subject
    {
    }
}
