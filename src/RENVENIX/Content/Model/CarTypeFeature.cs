namespace RENVENIX.Content.Model
{
    public class CarTypeFeature
    {
    }
}
