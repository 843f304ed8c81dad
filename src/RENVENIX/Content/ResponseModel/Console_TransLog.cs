namespace RENVENIX.Content.ResponseModel
{
    public class Console_TransLog
    {
    }
}
