namespace RENVENIX.Content.Model
{
    public class ReceiveAddress
    {
    }
}
