/*
 * Lists the worker level standards with the highest UserLeavel_sortId first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class V_WorkerLeavelInfoStandardService : ServiceBase<V_WorkerLeavelInfoStandard>
    {
        /// <summary>
        /// 工人各等级标准，从高到低
        /// </summary>
        public List<V_WorkerLeavelInfoStandard> GetLeavelInfoStandardList()
        {
            // No filter is applied, so every level in the view is returned.
            return Fetch("select * from [V_WorkerLeavelInfoStandard] order by UserLeavel_sortId desc");
        }
    }
}
