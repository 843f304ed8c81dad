namespace RENVENIX.Content.Service
{
    public class OrderGroupService
    {
    }
}
