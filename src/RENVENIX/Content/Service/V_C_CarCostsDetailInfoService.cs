namespace RENVENIX.Content.Service
{
    public class V_C_CarCostsDetailInfoService
    {
    }
}
