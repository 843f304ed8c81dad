namespace RENVENIX.Content.Model
{
    public class DropDownColnum
    {
    }
}
