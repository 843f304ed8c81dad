namespace RENVENIX.Content.Model
{
    public class Stevedore
    {
    }
}
