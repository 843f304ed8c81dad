namespace RENVENIX.Content.Service
{
    public class CarCostsDetailsService
    {
    }
}
