using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工种字典
    /// </summary>
    public class WorkerTypeDictionary
    {
        public Guid id { get; set; }
        public int code { get; set; }
        public string name { get; set; }
        public string remorks { get; set; }
    }
}
