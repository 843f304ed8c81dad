namespace RENVENIX.Content.Model
{
    public class EnterSnapRecord
    {
    }
}
