/*
 * Data service for OrderPrivacyVoiceResource rows with no members of its own.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderPrivacyVoiceResourceService : ServiceBase<OrderPrivacyVoiceResource>
    {
    }
}
