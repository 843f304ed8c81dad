namespace RENVENIX.Content.Model
{
    public class CurrentClass
    {
    }
}
