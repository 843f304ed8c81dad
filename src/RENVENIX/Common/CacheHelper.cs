/*
 * Thin static wrapper over the process-wide HttpRuntime.Cache. Entries expire at a fixed time, and
 * reads do not extend their life.
 */
using System;
using System.Web;

namespace RENVENIX.Common
{
    /// <summary>
    /// 站点缓存（HttpRuntime.Cache）
    /// </summary>
    public class CacheHelper
    {
        public static bool IsExist(string key)
        {
            return HttpRuntime.Cache[key] != null;
        }

        public static object Get(string key)
        {
            return HttpRuntime.Cache[key];
        }

        /// <summary>
        /// 存入缓存，minutes 分钟后过期
        /// </summary>
        public static void Insert(string key, object value, int minutes)
        {
            // Insert overwrites any entry already stored under the same key. A minutes value of 0
            // or less gives an expiry that has already been reached.
            HttpRuntime.Cache.Insert(key, value, null, DateTime.Now.AddMinutes(minutes), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
