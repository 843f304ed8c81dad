namespace RENVENIX.Content.Service
{
    public class OrderLocationService
    {
    }
}
