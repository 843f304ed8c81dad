namespace RENVENIX.Common
{
    public class JsonHelper
    {
    }
}
