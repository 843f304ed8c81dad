namespace RENVENIX.Content.Model
{
    public class OrderDyplsapiVoiceResource
    {
    }
}
