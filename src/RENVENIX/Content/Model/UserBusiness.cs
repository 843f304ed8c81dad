/*
 * Describes one driver account: identity and login data, location and push device, vehicle details
 * with document image references, and many int status and fee codes, several paired with a message
 * text, trade number and pay type. It also holds lock and block flags, VIP and free-grab counters,
 * rate and score values, and balance and amount totals. Every member is a plain settable property,
 * so nothing here keeps those values consistent with one another.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机
    /// </summary>
    public class UserBusiness
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        /// <summary>
        /// Password and salt are kept as two separate strings.
        /// </summary>
        public string pwd { get; set; }
        public string salt { get; set; }
        /// <summary>1 男 2 女</summary>
        public int sex { get; set; }
        public string idCard { get; set; }
        public string driveNo { get; set; }
        /// <summary>头像图片 id</summary>
        public string avatar { get; set; }
        public string city { get; set; }
        /// <summary>所在地区：省-市-区</summary>
        public string areaName { get; set; }
        /// <summary>推送设备号</summary>
        public string mobileId { get; set; }
        public string carNo { get; set; }
        /// <summary>车型编码（CarTypeDictionary.code）</summary>
        public int carType { get; set; }
        /// <summary>车辆属性：1、2、3 两者都是、0 无</summary>
        public int carAttribute { get; set; }
        /// <summary>车型特性 id</summary>
        public string carFeatureDic { get; set; }
        /// <summary>
        /// Nullable, so a driver record can exist with no plate time.
        /// </summary>
        public DateTime? carNoCreateTime { get; set; }
        public string imgJiashi { get; set; }
        public string imgXingshi { get; set; }
        public string imgCarNo { get; set; }
        public string imgBaoxian { get; set; }
        public string imgIdCard1 { get; set; }
        public string imgRoadTransport { get; set; }
        public string imgDegreeAngle { get; set; }
        /// <summary>锁定（禁用）</summary>
        public bool isLock { get; set; }
        /// <summary>冻结</summary>
        public bool isBlock { get; set; }
        /// <summary>认证状态：1 已认证</summary>
        public int status { get; set; }
        public string statusMsg { get; set; }
        /// <summary>基本信息审核：0 未提交 1 通过 2 不通过 3 待审核</summary>
        public int baseInfoStatus { get; set; }
        public string baseInfoStatusMsg { get; set; }
        /// <summary>
        /// Int code kept beside baseInfoStatus for the type of failed audit.
        /// </summary>
        public int auditFaildType { get; set; }
        /// <summary>保证金：0 未缴纳 1 已缴纳</summary>
        public int bondStatus { get; set; }
        public string bondStatusMsg { get; set; }
        /// <summary>
        /// bondTradeNo and bondPayType describe the bond payment that bondStatus marks as paid.
        /// </summary>
        public string bondTradeNo { get; set; }
        public int bondPayType { get; set; }
        public int trainStatus { get; set; }
        public string trainStatusMsg { get; set; }
        public int DriverQuality { get; set; }
        /// <summary>服务分</summary>
        public decimal serviceScore { get; set; }
        public int workStatus { get; set; }
        /// <summary>服务费：0 未缴纳 1 已缴纳</summary>
        public int serviceStatus { get; set; }
        /// <summary>
        /// Trade number and pay type for the service fee, in the same pattern as the bond.
        /// </summary>
        public string serviceTradeNo { get; set; }
        public int servicePayType { get; set; }
        /// <summary>认证费：0 未缴纳 1 已缴纳</summary>
        public int SettledStatus { get; set; }
        public string SettledStatusMsg { get; set; }
        /// <summary>
        /// Pay type and trade number of the certification fee, listed in the reverse order from the
        /// bond and service pairs.
        /// </summary>
        public int SettledPayType { get; set; }
        public string SettledTradeNo { get; set; }
        /// <summary>车贴状态：1 待验证 2 通过 3 不通过</summary>
        public int validateStatus { get; set; }
        /// <summary>车辆封存</summary>
        public bool isValidate { get; set; }
        public bool isVIPUser { get; set; }
        /// <summary>免费抢单次数（搬家、货运）</summary>
        public int FreeSnapCount { get; set; }
        /// <summary>
        /// Second free-grab counter; going by the comment above, FreeSnapCount is for moving and
        /// this one is for freight.
        /// </summary>
        public int FreeSnapCount2 { get; set; }
        /// <summary>推送信息完成率（0~1），会员司机列表按它筛选、排序</summary>
        public decimal completeRate { get; set; }
        /// <summary>一年内五星好评率</summary>
        public decimal yearFiveStarRate { get; set; }
        /// <summary>
        /// Money fields are decimal, so amounts in cents add up exactly.
        /// </summary>
        public decimal totalBalance { get; set; }
        public decimal totalAmount { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public decimal onBalance { get; set; }
        /// <summary>注册终端：2 安卓 3 iOS</summary>
        public int terminalType { get; set; }
        public DateTime createTime { get; set; }
    }
}
