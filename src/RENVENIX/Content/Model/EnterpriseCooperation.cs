/*
 * Records a company's request to cooperate, with its name and city; status starts at 0 until it is
 * handled.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 企业合作申请；status 1 已处理
    /// </summary>
    public class EnterpriseCooperation
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string city { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
