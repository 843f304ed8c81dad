/*
 * One call recording tied to an order through orderNo, with a source URL, a saved URL, a
 * downloaded flag, remarks and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单隐私号通话录音
    /// </summary>
    public class OrderDyplsapiVoiceResource
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string downloadUrl { get; set; }
        public string saveUrl { get; set; }
        /// <summary>
        /// The fields match OrderPrivacyVoiceResource one for one.
        /// </summary>
        public bool isDownload { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
