namespace RENVENIX.Content.Dto
{
    public class AddMsgInput
    {
    }
}
