namespace RENVENIX.Content.Service
{
    public class CarInsuranceRecordService
    {
    }
}
