/*
 * Defines a gift package that belongs to a partner platform; its discount coupons
 * (ActivityDiscuntSetting) and spend-threshold coupons (ActivityManJianSetting) refer back to its
 * id, and claims are logged in ActivityGiftPackageRecordLog.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠礼包
    /// </summary>
    public class ActivityGiftPackageSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        /// <summary>兑换码</summary>
        public string code { get; set; }
        /// <summary>合作平台 ActivityCollaborateSetting.id</summary>
        public Guid activityCorrelationSettingId { get; set; }
        /// <summary>领取后有效天数</summary>
        public int intervalDays { get; set; }
        /// <summary>1 启用，0 停用</summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
