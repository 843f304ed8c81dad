namespace RENVENIX.Common
{
    public class EqualityComparer
    {
    }
}
