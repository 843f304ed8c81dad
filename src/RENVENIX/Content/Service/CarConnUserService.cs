namespace RENVENIX.Content.Service
{
    public class CarConnUserService
    {
    }
}
