using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 第三方登录绑定：GetModel(用户 id)
    /// </summary>
    public class LoginByThridPartyAliPayService : ServiceBase<LoginByThridPartyAliPay>
    {
    }
}
