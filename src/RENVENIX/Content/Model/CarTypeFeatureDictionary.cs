namespace RENVENIX.Content.Model
{
    public class CarTypeFeatureDictionary
    {
    }
}
