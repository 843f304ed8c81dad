namespace RENVENIX.Content.Model
{
    public class DriverBonus
    {
    }
}
