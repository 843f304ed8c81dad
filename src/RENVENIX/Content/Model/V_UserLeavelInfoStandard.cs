namespace RENVENIX.Content.Model
{
    public class V_UserLeavelInfoStandard
    {
    }
}
