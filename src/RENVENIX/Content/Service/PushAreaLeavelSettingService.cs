/*
 * Keeps one PushAreaLeavelSetting row per city code and user level. It reads a city's rows in id
 * order and saves a level either by updating the matching row or by inserting a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市按司机等级分轮推送设置
    /// </summary>
    public class PushAreaLeavelSettingService : ServiceBase<PushAreaLeavelSetting>
    {
        /// <summary>
        /// 城市（编码）的各等级设置，按添加先后
        /// </summary>
        public List<PushAreaLeavelSetting> GetLeavelPushByAreadId(string areaId)
        {
            return Fetch("select * from [PushAreaLeavelSetting] where areaId=@0 order by id", areaId);
        }

        /// <summary>
        /// 保存一个等级的设置：同城同等级已有的就地更新
        /// </summary>
        public void AddPushAreaLeavelSetting(PushAreaLeavelSetting item)
        {
            var old = FirstOrDefault("select * from [PushAreaLeavelSetting] where areaId=@0 and userLeavelId=@1", item.areaId, item.userLeavelId);
            // Copying the old id and insertTime makes Update hit the existing row and keep its
            // first insert time. A new setting gets id 0 and the current time.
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
