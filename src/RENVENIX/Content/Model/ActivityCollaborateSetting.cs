/*
 * Names a partner platform; ActivityGiftPackageSetting.activityCorrelationSettingId refers to its
 * id.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 合作平台（优惠礼包所属）
    /// </summary>
    public class ActivityCollaborateSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public DateTime createTime { get; set; }
    }
}
