/*
 * Data service for OrderDyplsapiVoiceResource rows with no members of its own.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderDyplsapiVoiceResourceService : ServiceBase<OrderDyplsapiVoiceResource>
    {
    }
}
