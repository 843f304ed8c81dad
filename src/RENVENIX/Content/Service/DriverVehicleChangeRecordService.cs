namespace RENVENIX.Content.Service
{
    public class DriverVehicleChangeRecordService
    {
    }
}
