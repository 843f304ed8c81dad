namespace RENVENIX.Content.Model
{
    public class CustomerCenterQuestion
    {
    }
}
