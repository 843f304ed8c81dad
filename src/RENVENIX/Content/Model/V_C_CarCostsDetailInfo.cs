namespace RENVENIX.Content.Model
{
    public class V_C_CarCostsDetailInfo
    {
    }
}
