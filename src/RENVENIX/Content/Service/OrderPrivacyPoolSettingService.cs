/*
 * Wraps privacy-number pool rows: lookup by Guid or by telNum, saving with a default creation
 * time, and removal by string id.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderPrivacyPoolSettingService : ServiceBase<OrderPrivacyPoolSetting>
    {
        public OrderPrivacyPoolSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 按号码取隐私号
        /// </summary>
        public OrderPrivacyPoolSetting GetModelListByTelNum(string telNum)
        {
            return FirstOrDefault("select * from OrderPrivacyPoolSetting where telNum=@0", telNum);
        }

        public override object Save(object model)
        {
            var item = (OrderPrivacyPoolSetting)model;
            // An unset createTime, still DateTime.MinValue, is set to now before the base save; an
            // existing time is kept.
            if (item.createTime == DateTime.MinValue)
            {
                item.createTime = DateTime.Now;
            }
            return base.Save(item);
        }

        public bool Delete(string id)
        {
            return Remove(id);
        }
    }
}
