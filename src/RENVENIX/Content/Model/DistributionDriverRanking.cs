namespace RENVENIX.Content.Model
{
    public class DistributionDriverRanking
    {
    }
}
