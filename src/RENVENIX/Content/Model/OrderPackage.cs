namespace RENVENIX.Content.Model
{
    public class OrderPackage
    {
    }
}
