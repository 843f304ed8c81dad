/*
 * Reads the VIP privilege item view: a page of items, a row count and a lookup by id.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 会员特权项及其价格、状态（视图）
    /// </summary>
    public class V_UserVipItemSettingService : ServiceBase<V_UserVipItemSetting>
    {
        /// <summary>
        /// 一页特权项
        /// </summary>
        public List<V_UserVipItemSetting> Page1(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // Only the items are returned and the page total is dropped, so GetCount supplies the
            // count.
            return Page(pageIndex, pageSize, where, orderBy).Items;
        }

        /// <summary>
        /// 特权项总数
        /// </summary>
        public int GetCount()
        {
            // Counts every row; none of the filters Page1 accepts apply here.
            return Db.ExecuteScalar<int>("select count(*) from [V_UserVipItemSetting]");
        }

        public V_UserVipItemSetting GetModelById(string id)
        {
            // Null when the id has no row.
            return FirstOrDefault("select * from [V_UserVipItemSetting] where id=@0", id);
        }
    }
}
