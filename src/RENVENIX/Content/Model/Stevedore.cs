/*
 * Describes one porter: contact and city, a vehicle type code, image references for the avatar,
 * health card and ID documents, and a lock flag. It also holds separate status code and message
 * pairs for certification, basic info, bond and training.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 搬运工
    /// </summary>
    public class Stevedore
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public int carType { get; set; }
        public string avatar { get; set; }
        public string ImgHealthCard { get; set; }
        public string ImgIdCard { get; set; }
        public string ImgIdCardInHand { get; set; }
        public bool isLock { get; set; }
        /// <summary>
        /// 认证状态
        /// </summary>
        public int status { get; set; }
        public string statusMsg { get; set; }
        public int baseInfoStatus { get; set; }
        public string baseInfoStatusMsg { get; set; }
        public int bondStatus { get; set; }
        public string bondStatusMsg { get; set; }
        public int trainStatus { get; set; }
        public string trainStatusMsg { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// Nullable, unlike createTime, so a record may never have been updated.
        /// </summary>
        public DateTime? updateTime { get; set; }
    }
}
