namespace RENVENIX.Content.Model
{
    public class EveryMonthRegister
    {
    }
}
