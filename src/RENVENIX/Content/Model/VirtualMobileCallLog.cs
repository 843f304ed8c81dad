namespace RENVENIX.Content.Model
{
    public class VirtualMobileCallLog
    {
    }
}
