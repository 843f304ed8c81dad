namespace RENVENIX.Content.Model
{
    public class BusinessCooperation
    {
    }
}
