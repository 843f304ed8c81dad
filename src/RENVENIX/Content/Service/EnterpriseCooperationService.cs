namespace RENVENIX.Content.Service
{
    public class EnterpriseCooperationService
    {
    }
}
