namespace RENVENIX.Content.Service
{
    public class SpecialUserService
    {
    }
}
