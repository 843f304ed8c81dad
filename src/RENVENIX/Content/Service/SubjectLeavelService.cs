namespace RENVENIX.Content.Service
{
    public class SubjectLeavelService
    {
    }
}
