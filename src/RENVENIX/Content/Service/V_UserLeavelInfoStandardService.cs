/*
 * Lists the driver level standards with the highest UserLeavel_sortId first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class V_UserLeavelInfoStandardService : ServiceBase<V_UserLeavelInfoStandard>
    {
        /// <summary>
        /// 司机各等级标准，从高到低
        /// </summary>
        public List<V_UserLeavelInfoStandard> GetLeavelInfoStandardList()
        {
            // No filter is applied, so every level in the view is returned.
            return Fetch("select * from [V_UserLeavelInfoStandard] order by UserLeavel_sortId desc");
        }
    }
}
