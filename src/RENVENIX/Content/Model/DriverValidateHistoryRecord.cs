/*
 * Records one driver's monthly sticker check against a setting. It keeps the sample picture id and
 * the uploaded photo id side by side, with status and statusMsg giving the outcome.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机每月车贴验证记录（status 见 ValidateType）
    /// </summary>
    public class DriverValidateHistoryRecord
    {
        public Guid id { get; set; }
        public Guid driverId { get; set; }
        public Guid driverValidateSettingId { get; set; }
        /// <summary>
        /// 车贴样图
        /// </summary>
        public Guid resourcesPictureId { get; set; }
        /// <summary>
        /// 司机上传的照片
        /// </summary>
        public Guid validatePictureId { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public string remorks { get; set; }
        public DateTime insertTime { get; set; }
    }
}
