namespace RENVENIX.Content.Model
{
    public class OrderPackageInput
    {
    }
}
