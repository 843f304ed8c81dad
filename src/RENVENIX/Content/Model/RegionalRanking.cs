namespace RENVENIX.Content.Model
{
    public class RegionalRanking
    {
    }
}
