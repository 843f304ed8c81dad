namespace RENVENIX.Content.Model
{
    public class DriverAwardRecord
    {
    }
}
