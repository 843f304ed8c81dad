namespace RENVENIX.Content.Model
{
    public class CarTypePricetbl
    {
    }
}
