namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人等级：与司机共用等级表和用户等级关系表，按工人 id 取
    /// </summary>
    public class WorkerLeavelService : UserLeavelService
    {
    }
}
