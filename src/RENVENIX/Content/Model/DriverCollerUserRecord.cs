namespace RENVENIX.Content.Model
{
    public class DriverCollerUserRecord
    {
    }
}
