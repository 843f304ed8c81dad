/*
 * Adds enterprise recharge records and pages them per enterprise.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 企业充值记录
    /// </summary>
    public class EnterpriseRechargeRecordService : ServiceBase<EnterpriseRechargeRecord>
    {
        public void Add(EnterpriseRechargeRecord model)
        {
            Insert(model);
        }

        /// <summary>
        /// 一个企业的充值记录，新的在前
        /// </summary>
        public Repository.Page<EnterpriseRechargeRecord> Page(int pageIndex, int pageSize, Guid enterpriseId)
        {
            // This overload leaves the base Page method available. The enterprise id goes in as
            // the enterpriseId filter in string form, with the newest records first.
            return Page(pageIndex, pageSize, new Dictionary<string, string> { { "enterpriseId", enterpriseId.ToString() } }, " order by createTime desc");
        }
    }
}
