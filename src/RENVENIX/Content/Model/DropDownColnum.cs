/*
 * Holds a key and value pair for one option in a search column's drop-down.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 搜索列下拉项
    /// </summary>
    public class DropDownColnum
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
