/*
 * Reads and inserts the price and status rows of VIP privilege items, one per city and car type,
 * linked to the item through userVIPSettingItemId.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 会员特权项在各城市、车型的价格与状态
    /// </summary>
    public class UserVIPSettingService : ServiceBase<UserVIPSetting>
    {
        public UserVIPSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        public List<UserVIPSetting> GetListByItemId(string itemId)
        {
            // Returns every price row of the item, in no stated order, and an empty list when it
            // has none.
            return Fetch("select * from [UserVIPSetting] where userVIPSettingItemId=@0", itemId);
        }

        /// <summary>
        /// 新增一行（每次新 id，同一对象可反复加入）
        /// </summary>
        public void Add(UserVIPSetting model)
        {
            // Assigning a new Guid before Insert means each call writes a distinct row.
            model.id = Guid.NewGuid();
            Insert(model);
        }
    }
}
