/*
 * A casual-work worker type with an integer code and a name.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 零工工种字典
    /// </summary>
    public class ZWorkerTypeDictionary
    {
        public Guid id { get; set; }
        public int code { get; set; }
        public string name { get; set; }
    }
}
