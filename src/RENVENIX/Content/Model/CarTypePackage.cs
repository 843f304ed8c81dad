namespace RENVENIX.Content.Model
{
    public class CarTypePackage
    {
    }
}
