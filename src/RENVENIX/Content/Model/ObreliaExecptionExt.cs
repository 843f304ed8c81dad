namespace RENVENIX.Content.Model
{
    public class ObreliaExecptionExt
    {
    }
}
