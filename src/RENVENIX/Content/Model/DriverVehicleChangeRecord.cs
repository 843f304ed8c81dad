namespace RENVENIX.Content.Model
{
    public class DriverVehicleChangeRecord
    {
    }
}
