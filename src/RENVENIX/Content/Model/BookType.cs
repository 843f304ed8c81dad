namespace RENVENIX.Content.Model
{
    public class BookType
    {
    }
}
