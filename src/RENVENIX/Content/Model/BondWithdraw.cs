namespace RENVENIX.Content.Model
{
    public class BondWithdraw
    {
    }
}
