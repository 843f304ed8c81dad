namespace RENVENIX.Content.Service
{
    public class OrderDictionaryService
    {
    }
}
