namespace RENVENIX.Content.Model
{
    public class Car
    {
    }
}
