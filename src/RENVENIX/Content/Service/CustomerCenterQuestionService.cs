using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 客服中心常见问题
    /// </summary>
    public class CustomerCenterQuestionService : ServiceBase<CustomerCenterQuestion>
    {
    }
}
