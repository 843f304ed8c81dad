namespace RENVENIX.Content.Service
{
    public class OrderReportDataInfoService
    {
    }
}
