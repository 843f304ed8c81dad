namespace RENVENIX.Content.Service
{
    public class UsertblService
    {
    }
}
