namespace RENVENIX.Content.Model
{
    public class C_CarResources
    {
    }
}
