namespace RENVENIX.Content.Model
{
    public class SubjetAnswerd
    {
    }
}
