namespace RENVENIX.Content.Model
{
    public class Invoice
    {
    }
}
