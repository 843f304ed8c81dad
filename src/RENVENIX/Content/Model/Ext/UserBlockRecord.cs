namespace RENVENIX.Content.Model.Ext
{
    public class UserBlockRecord
    {
    }
}
