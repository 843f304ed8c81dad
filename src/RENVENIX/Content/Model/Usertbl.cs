/*
 * Describes one recruitment user, either a hiring company or a job seeker: contact and city, a
 * sought worker type Guid, company name, number and services, ID and licence image references, a
 * lock flag and the last active time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 招聘用户：userType 1 招聘方（企业），2 求职者
    /// </summary>
    public class Usertbl
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public int userType { get; set; }
        /// <summary>求职工种（ZWorkerTypeDictionary.id）</summary>
        public Guid workerTypeId { get; set; }
        public string companyName { get; set; }
        public string companyNo { get; set; }
        public string serviceContent { get; set; }
        public string imgIdCard1 { get; set; }
        /// <summary>营业执照图片</summary>
        public string imgbg { get; set; }
        public bool isLock { get; set; }
        /// <summary>最近活跃时间</summary>
        public DateTime? heartworktime { get; set; }
        public DateTime createTime { get; set; }
    }
}
