namespace RENVENIX.Common
{
    public class DTEnum
    {
    }
}
