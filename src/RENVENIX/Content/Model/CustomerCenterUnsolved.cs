namespace RENVENIX.Content.Model
{
    public class CustomerCenterUnsolved
    {
    }
}
