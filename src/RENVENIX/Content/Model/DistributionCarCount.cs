namespace RENVENIX.Content.Model
{
    public class DistributionCarCount
    {
    }
}
