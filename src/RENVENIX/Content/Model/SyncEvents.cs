namespace RENVENIX.Content.Model
{
    public class SyncEvents
    {
    }
}
