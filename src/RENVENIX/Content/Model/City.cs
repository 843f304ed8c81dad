namespace RENVENIX.Content.Model
{
    public class City
    {
    }
}
