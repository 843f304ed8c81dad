namespace RENVENIX.Content.Model
{
    public class DriverRanking
    {
    }
}
