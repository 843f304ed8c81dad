namespace RENVENIX.Content.Model
{
    public class OrderPrivacyVoiceResource
    {
    }
}
