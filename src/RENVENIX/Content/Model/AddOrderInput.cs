namespace RENVENIX.Content.Model
{
    public class AddOrderInput
    {
    }
}
