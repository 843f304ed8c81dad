using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 应用更新发布
    /// </summary>
    public class ApplicationUpdateSettingService : ServiceBase<ApplicationUpdateSetting>
    {
    }
}
