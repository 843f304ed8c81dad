namespace RENVENIX.Content.ResponseModel
{
    public class Console_Order_List
    {
    }
}
