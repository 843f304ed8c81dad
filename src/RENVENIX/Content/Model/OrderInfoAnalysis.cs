namespace RENVENIX.Content.Model
{
    public class OrderInfoAnalysis
    {
    }
}
