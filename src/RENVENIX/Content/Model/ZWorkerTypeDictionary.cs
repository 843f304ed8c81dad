namespace RENVENIX.Content.Model
{
    public class ZWorkerTypeDictionary
    {
    }
}
