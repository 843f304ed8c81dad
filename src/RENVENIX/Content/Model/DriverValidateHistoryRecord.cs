namespace RENVENIX.Content.Model
{
    public class DriverValidateHistoryRecord
    {
    }
}
