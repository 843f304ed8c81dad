namespace RENVENIX.Content.Service
{
    public class EmployApplyService
    {
    }
}
