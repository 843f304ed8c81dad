namespace RENVENIX.Content.Model
{
    public class Endorser
    {
    }
}
