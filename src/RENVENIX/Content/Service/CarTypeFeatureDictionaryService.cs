namespace RENVENIX.Content.Service
{
    public class CarTypeFeatureDictionaryService
    {
    }
}
