namespace RENVENIX.Content.Service
{
    public class OrderPrivacyVoiceResourceService
    {
    }
}
