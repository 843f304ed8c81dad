namespace RENVENIX.Content.Service
{
    public class DriverRankingService
    {
    }
}
