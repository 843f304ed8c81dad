namespace RENVENIX.Content.Service
{
    public class OrderDyplsapiVoiceResourceService
    {
    }
}
