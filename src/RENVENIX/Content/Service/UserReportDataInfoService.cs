namespace RENVENIX.Content.Service
{
    public class UserReportDataInfoService
    {
    }
}
