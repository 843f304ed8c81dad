namespace RENVENIX.Content.Model
{
    public class OrderBasicData
    {
    }
}
