namespace RENVENIX.Content.Model
{
    public class Noticetbl
    {
    }
}
