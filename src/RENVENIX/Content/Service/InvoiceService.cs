namespace RENVENIX.Content.Service
{
    public class InvoiceService
    {
    }
}
