namespace RENVENIX.Content.Model
{
    public class EnterpriseSetting
    {
    }
}
