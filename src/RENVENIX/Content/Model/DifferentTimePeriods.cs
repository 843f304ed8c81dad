namespace RENVENIX.Content.Model
{
    public class DifferentTimePeriods
    {
    }
}
