namespace RENVENIX.Content.Model
{
    public class AddMyOrderInput
    {
    }
}
