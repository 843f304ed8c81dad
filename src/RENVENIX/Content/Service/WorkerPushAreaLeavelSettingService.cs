/*
 * Stores per-city push settings by worker level, one row per city and level, listed in id order
 * and saved by updating the existing row or inserting a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市按师傅等级分轮推送设置
    /// </summary>
    public class WorkerPushAreaLeavelSettingService : ServiceBase<WorkerPushAreaLeavelSetting>
    {
        /// <summary>
        /// 城市（编码）的各等级设置，按添加先后
        /// </summary>
        public List<WorkerPushAreaLeavelSetting> GetLeavelPushByAreadId(string areaId)
        {
            return Fetch("select * from [WorkerPushAreaLeavelSetting] where areaId=@0 order by id", areaId);
        }

        /// <summary>
        /// 保存一个等级的设置：同城同等级已有的就地更新
        /// </summary>
        public void AddPushAreaLeavelSetting(WorkerPushAreaLeavelSetting item)
        {
            // The city and level pair decides between update and insert.
            var old = FirstOrDefault("select * from [WorkerPushAreaLeavelSetting] where areaId=@0 and userLeavelId=@1", item.areaId, item.userLeavelId);
            // The existing id and insertTime are copied onto the item so Update targets that row
            // and keeps its first time; a new item gets id 0 and the current time.
            item.id = old?.id ?? 0;
            item.insertTime = old?.insertTime ?? DateTime.Now;
            if (old == null)
            {
                Insert(item);
            }
            else
            {
                Update(item);
            }
        }
    }
}
