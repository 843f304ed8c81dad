/*
 * Records one user claiming one gift package, linked by activityGiftPackageSettingId, with the
 * claim time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠礼包领取记录
    /// </summary>
    public class ActivityGiftPackageRecordLog
    {
        public Guid id { get; set; }
        public Guid activityGiftPackageSettingId { get; set; }
        public Guid userId { get; set; }
        public DateTime createTime { get; set; }
    }
}
