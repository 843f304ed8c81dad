namespace RENVENIX.Content.Service
{
    public class FriendApplyService
    {
    }
}
