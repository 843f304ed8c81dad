namespace RENVENIX.Content.Service
{
    public class BusinessCooperationService
    {
    }
}
