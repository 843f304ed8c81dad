/*
 * Holds an enterprise account with its registration details, its contact and person in charge, a
 * staff follower, an invite code and a decimal balance. Recharge records and user bindings refer
 * to the account by enterpriseId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 企业账户
    /// </summary>
    public class EnterpriseSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string creditCode { get; set; }
        public string businessLicense { get; set; }
        public string sysName { get; set; }
        public string sysTel { get; set; }
        public string invatCode { get; set; }
        public decimal balance { get; set; }
        public string chargeName { get; set; }
        public string chargeTel { get; set; }
        public string followUser { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
