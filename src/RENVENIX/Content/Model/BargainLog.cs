namespace RENVENIX.Content.Model
{
    public class BargainLog
    {
    }
}
