/*
 * Maps worker VIP groups to the cities and worker types they apply to, with reads, a group-wide
 * delete and inserts keyed by userVIPGroupSettingId.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人会员套餐适用的城市与工种；各方法的 id 为套餐 id
    /// </summary>
    public class WorkerVIPGroupSettingCorrelationService : ServiceBase<WorkerVIPGroupSettingCorrelation>
    {
        public List<WorkerVIPGroupSettingCorrelation> GetListById(object groupId)
        {
            // groupId is turned into a string first, so a null argument throws
            // NullReferenceException.
            return Fetch("select * from [WorkerVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId.ToString());
        }

        public WorkerVIPGroupSettingCorrelation GetModelById(Guid groupId)
        {
            // Returns only the first of possibly several rows of the group.
            return FirstOrDefault("select * from [WorkerVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId);
        }

        public void DeleteById(Guid groupId)
        {
            // Removes every row of the group.
            Execute("delete from [WorkerVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId);
        }

        /// <summary>
        /// 新增一行（每次新 id，同一对象可反复加入）
        /// </summary>
        public void Add(WorkerVIPGroupSettingCorrelation model)
        {
            // Any id already on the model is overwritten, so each call adds a new row even for the
            // same object.
            model.id = Guid.NewGuid();
            Insert(model);
        }
    }
}
