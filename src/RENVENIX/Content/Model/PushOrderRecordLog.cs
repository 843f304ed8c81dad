namespace RENVENIX.Content.Model
{
    public class PushOrderRecordLog
    {
    }
}
