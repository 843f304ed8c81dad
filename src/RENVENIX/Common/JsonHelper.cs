/*
 * Turns JSON text into an object of the requested type using Json.NET defaults.
 */
using Newtonsoft.Json;

namespace RENVENIX.Common
{
    public class JsonHelper
    {
        /// <summary>
        /// JSON 转对象（属性名不分大小写）
        /// </summary>
        public static T JSONToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
