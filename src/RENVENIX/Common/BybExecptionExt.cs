namespace RENVENIX.Common
{
    public class BybExecptionExt
    {
    }
}
