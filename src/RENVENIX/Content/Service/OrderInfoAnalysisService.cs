namespace RENVENIX.Content.Service
{
    public class OrderInfoAnalysisService
    {
    }
}
