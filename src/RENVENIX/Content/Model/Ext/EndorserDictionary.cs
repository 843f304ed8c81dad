namespace RENVENIX.Content.Model.Ext
{
    public class EndorserDictionary
    {
    }
}
