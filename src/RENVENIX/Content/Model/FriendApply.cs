namespace RENVENIX.Content.Model
{
    public class FriendApply
    {
    }
}
