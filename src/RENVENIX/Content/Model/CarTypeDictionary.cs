using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型字典
    /// </summary>
    public class CarTypeDictionary
    {
        public Guid id { get; set; }
        public int code { get; set; }
        public string name { get; set; }
        public string remorks { get; set; }
    }
}
