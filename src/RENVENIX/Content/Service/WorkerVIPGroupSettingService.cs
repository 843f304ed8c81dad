/*
 * Gives access to worker VIP group rows; GetModelById returns the row for an id through GetModel.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人会员套餐
    /// </summary>
    public class WorkerVIPGroupSettingService : ServiceBase<WorkerVIPGroupSetting>
    {
        public WorkerVIPGroupSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }
    }
}
