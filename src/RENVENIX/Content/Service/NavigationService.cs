/*
 * Reads navigation rows: one row by exact link_url, or the admin menu list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class NavigationService : ServiceBase<Navigation>
    {
        public Navigation GetModelByLinkUrl(string linkUrl)
        {
            return FirstOrDefault("select * from [Navigation] where link_url=@0", linkUrl);
        }

        /// <summary>
        /// 后台菜单：未锁定且有链接的导航，按排序号
        /// </summary>
        public List<Navigation> GetMenu()
        {
            // Ordering by id after sort_id keeps entries with equal sort numbers in a fixed order.
            return Fetch("select * from [Navigation] where is_lock=0 and link_url<>'' order by sort_id, id");
        }
    }
}
