/*
 * Manages VIP privilege items, whose per-city and per-car-type prices live in UserVIPSetting rows
 * keyed by userVIPSettingItemId. Listing shows only items that have at least one enabled price
 * row, and deleting an item removes its price rows first.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 会员特权项
    /// </summary>
    public class UserVIPItemSettingService : ServiceBase<UserVIPItemSetting>
    {
        /// <summary>
        /// 启用中的特权项（有启用的价格行，status 1）
        /// </summary>
        public List<UserVIPItemSetting> GetListByStatus()
        {
            // The IN subquery returns each item once, even when it has many enabled price rows,
            // newest item first.
            return Fetch("select * from [UserVIPItemSetting] where id in (select userVIPSettingItemId from [UserVIPSetting] where status=1) order by createTime desc");
        }

        public UserVIPItemSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 删除特权项及其各城市、车型的价格行
        /// </summary>
        public void DeleteById(Guid id)
        {
            // Price rows are deleted before the item, so no remaining price row points at an item
            // that is already gone.
            Execute("delete from [UserVIPSetting] where userVIPSettingItemId=@0", id);
            Execute("delete from [UserVIPItemSetting] where id=@0", id);
        }

        public void Add(UserVIPItemSetting model)
        {
            // Unlike the Add methods that assign Guid.NewGuid, this keeps model.id as the caller
            // set it.
            Insert(model);
        }
    }
}
