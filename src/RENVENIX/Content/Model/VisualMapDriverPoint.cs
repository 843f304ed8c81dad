namespace RENVENIX.Content.Model
{
    public class VisualMapDriverPoint
    {
    }
}
