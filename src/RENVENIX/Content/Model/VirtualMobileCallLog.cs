/*
 * One call placed through a privacy number for an order, recording the real, virtual and peer
 * numbers, the timing, the length and a recording link.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 隐私号（虚拟号）通话记录：status 1 接通
    /// </summary>
    public class VirtualMobileCallLog
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string callId { get; set; }
        public string phoneNo { get; set; }
        public string secretNo { get; set; }
        public string peerNo { get; set; }
        public int status { get; set; }
        /// <summary>
        /// startTime and releaseTime are nullable, so a call can be stored without them.
        /// </summary>
        public DateTime? startTime { get; set; }
        public DateTime? releaseTime { get; set; }
        /// <summary>
        /// Length in whole seconds, kept apart from the two timestamps.
        /// </summary>
        public int callSeconds { get; set; }
        public string recordUrl { get; set; }
        public DateTime createTime { get; set; }
    }
}
