namespace RENVENIX.Content.Service
{
    public class EndorserDictionaryService
    {
    }
}
