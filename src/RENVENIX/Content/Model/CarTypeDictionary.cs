/*
 * Holds one car type entry as plain settable properties with no behavior. Its Guid key is what
 * CarTypeFeature and CarTypePackage point to through carTypeDictionaryId, while the integer code
 * is a separate identifier. Whether a row is a base type depends only on remorks being non-empty,
 * not on any flag.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型字典；remorks 不为空的是基础车型
    /// </summary>
    public class CarTypeDictionary
    {
        public Guid id { get; set; }
        public int code { get; set; }
        public string name { get; set; }
        public string remorks { get; set; }
        public string remorks2 { get; set; }
        /// <summary>
        /// 1 启用
        /// </summary>
        public int status { get; set; }
        public int sortId { get; set; }
        /// <summary>
        /// capacity, length, width and height are decimals, so fractional sizes keep exact values;
        /// the Desc strings further down are separate display texts, and nothing here keeps them in
        /// step with these numbers.
        /// </summary>
        public decimal capacity { get; set; }
        public decimal length { get; set; }
        public decimal width { get; set; }
        public decimal height { get; set; }
        public string picture { get; set; }
        public string picture1 { get; set; }
        public string cardName { get; set; }
        public string content { get; set; }
        public string serverDesc { get; set; }
        /// <summary>
        /// The three people counts are independent ints, and no check makes the default fall
        /// between the minimum and the maximum.
        /// </summary>
        public int CanServicesMinPeopleCount { get; set; }
        public int CanServicesMaxPeopleCount { get; set; }
        public int CanServicesDefaultPeopleCount { get; set; }
        /// <summary>
        /// 1 有关联的服务项
        /// </summary>
        public int isCanServicesItem { get; set; }
        public string moveHomeLenth { get; set; }
        public string specialCarGroup { get; set; }
        public bool IsShowLength { get; set; }
        public bool IsNeedCarNo { get; set; }
        public decimal minPushValue { get; set; }
        public decimal maxPushValue { get; set; }
        public string capacityDesc { get; set; }
        public string sizeDesc { get; set; }
        public string heightDesc { get; set; }
        public string lengthDesc { get; set; }
        public string specialCarTitle { get; set; }
        public string specialCarDesc { get; set; }
        public string specialCarTitle2 { get; set; }
        public string specialCarDesc2 { get; set; }
        public DateTime insertTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
