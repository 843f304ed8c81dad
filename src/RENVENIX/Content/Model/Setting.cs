using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 系统设置：键为 id，如 web:tel
    /// </summary>
    public class Setting
    {
        public string id { get; set; }
        public string value { get; set; }
    }
}
