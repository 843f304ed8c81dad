namespace RENVENIX.Content.Model
{
    public class Package
    {
    }
}
