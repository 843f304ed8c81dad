namespace RENVENIX.Content.Model
{
    public class Usertbl
    {
    }
}
