/*
 * Describes one worker account: login data, location and push device, a worker type code, document
 * image references, and lock and block flags with who locked. It also holds status code and
 * message pairs for certification, base info, bond, training and settlement. It keeps several int
 * flags for withdrawing and grabbing, praise, violation and complaint counters, VIP fields and
 * balance totals. expireDays is a ResultColumn, which NPoco reads from query results but leaves
 * out of inserts and updates.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人
    /// </summary>
    public class UserWorker
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string pwd { get; set; }
        public string salt { get; set; }
        public string idCard { get; set; }
        public string avatar { get; set; }
        public string city { get; set; }
        /// <summary>所在地区：省-市-区</summary>
        public string areaName { get; set; }
        public string mobileId { get; set; }
        /// <summary>工种编码（WorkerTypeDictionary.code）</summary>
        public int workerType { get; set; }
        public string ImgIdCardInHand { get; set; }
        public string ImgHealthCard { get; set; }
        public string imgBaoxian { get; set; }
        public string imgIdCard1 { get; set; }
        public bool isLock { get; set; }
        /// <summary>
        /// Text kept alongside isLock for who applied the lock.
        /// </summary>
        public string lockUser { get; set; }
        public bool isBlock { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public int baseInfoStatus { get; set; }
        public string baseInfoStatusMsg { get; set; }
        /// <summary>
        /// Same audit-failure code field as on UserBusiness.
        /// </summary>
        public int auditFaildType { get; set; }
        public int bondStatus { get; set; }
        public string bondStatusMsg { get; set; }
        /// <summary>
        /// Trade number and pay type of the bond payment.
        /// </summary>
        public string bondTradeNo { get; set; }
        public int bondPayType { get; set; }
        public int trainStatus { get; set; }
        public string trainStatusMsg { get; set; }
        public int SettledStatus { get; set; }
        public string SettledStatusMsg { get; set; }
        /// <summary>
        /// Pay type and trade number of the certification fee.
        /// </summary>
        public int SettledPayType { get; set; }
        public string SettledTradeNo { get; set; }
        /// <summary>
        /// These four are ints rather than bools, so any int value can be stored.
        /// </summary>
        public int isCanWithdraw { get; set; }
        public int canSnap { get; set; }
        public int isSafe { get; set; }
        public int firstSnap { get; set; }
        /// <summary>表扬、违规、投诉次数</summary>
        public int SuggestCount { get; set; }
        public int ViolationCount { get; set; }
        public int TsCount { get; set; }
        public int FreeSnapCount { get; set; }
        /// <summary>
        /// A bool, unlike the int flags above.
        /// </summary>
        public bool isVIPUser { get; set; }
        /// <summary>跟进会员的客服</summary>
        public string followUser { get; set; }
        /// <summary>工服状态</summary>
        public int clothesStatus { get; set; }
        /// <summary>推送信息完成率（0~1）</summary>
        public decimal completeRate { get; set; }
        /// <summary>一年内五星好评率</summary>
        public decimal yearFiveStarRate { get; set; }
        /// <summary>
        /// Money totals are decimal and stand apart; nothing here keeps them consistent.
        /// </summary>
        public decimal totalBalance { get; set; }
        public decimal totalAmount { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>会员剩余天数（到期列表查询时算出）</summary>
        [NPoco.ResultColumn]
        public int expireDays { get; set; }
    }
}
