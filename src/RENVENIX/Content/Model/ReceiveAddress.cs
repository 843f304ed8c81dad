/*
 * Holds one saved address for a user, with userType telling which kind of account userId belongs
 * to.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户常用地址；userType 1 货主 2 司机 3 工人
    /// </summary>
    public class ReceiveAddress
    {
        public Guid id { get; set; }
        /// <summary>
        /// A string rather than a Guid.
        /// </summary>
        public string userId { get; set; }
        public int userType { get; set; }
        public string Areaname { get; set; }
        public string address { get; set; }
        public DateTime createTime { get; set; }
    }
}
