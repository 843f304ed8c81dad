namespace RENVENIX.Content.Service
{
    public class CarImageDetailService
    {
    }
}
