namespace RENVENIX.Content.Service
{
    public class CarDateDetailService
    {
    }
}
