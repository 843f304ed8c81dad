/*
 * Holds one worker skill check for a worker type Guid: the picture, a status code and message, and
 * the times. name and tel are ResultColumn fields, which NPoco reads from query results but leaves
 * out of inserts and updates.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人工种技能认证：status 0 待认证 1 通过 2 失败 3 审核中
    /// </summary>
    public class UserWorkerJobCheck
    {
        public Guid id { get; set; }
        public Guid userid { get; set; }
        public Guid workerTypeId { get; set; }
        public string picture { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
        /// <summary>工人姓名、电话（列表查询时带出）</summary>
        [NPoco.ResultColumn]
        public string name { get; set; }
        [NPoco.ResultColumn]
        public string tel { get; set; }
    }
}
