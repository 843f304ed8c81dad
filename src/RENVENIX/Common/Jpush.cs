/*
 * Sends JPush notifications to a list of devices, building a client for the App code passed in
 * type. A single device is wrapped in a one-element array and sent the same way. JpushFilter
 * separately cuts a device list into batches.
 */
using System.Collections.Generic;
using System.Linq;
using Jiguang.JPush;

namespace RENVENIX.Common
{
    /// <summary>
    /// 极光推送：type 为 App，"1" 货主端、"2" 司机端、"3" 工人端；timeToLive 为离线保留秒数，apnsProduction 为 iOS 生产环境
    /// </summary>
    public class Jpush
    {
        /// <summary>
        /// 推送给一批设备（registrationIds 为空时推送给 App 的全部设备）
        /// </summary>
        public static bool PushMessageToAll(string msg, string type, IDictionary<string, string> extras, long timeToLive, bool apnsProduction, string[] registrationIds)
        {
            return new JPushClient(type).SendPush(msg, registrationIds, extras, timeToLive, apnsProduction);
        }

        public static bool PusnMessageToOne(string registrationId, string msg, string type, IDictionary<string, string> extras, long timeToLive, bool apnsProduction)
        {
            return PushMessageToAll(msg, type, extras, timeToLive, apnsProduction, new[] { registrationId });
        }
    }

    /// <summary>
    /// 推送设备分批：每批至多 1000 个（极光一次推送的上限）
    /// </summary>
    public class JpushFilter
    {
        public List<string[]> GetPushItemList(string[] registrationIds)
        {
            var batches = new List<string[]>();
            for (int i = 0; i < registrationIds.Length; i += 1000)
            {
                // 2,500 ids give three batches of 1,000, 1,000 and 500. An empty array gives an
                // empty list, and a null array throws.
                batches.Add(registrationIds.Skip(i).Take(1000).ToArray());
            }
            return batches;
        }
    }
}
