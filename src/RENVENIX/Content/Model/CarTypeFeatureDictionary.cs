/*
 * Names one feature that car types can point to through CarTypeFeature rows, keyed by a Guid.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型特性字典
    /// </summary>
    public class CarTypeFeatureDictionary
    {
        public Guid id { get; set; }
        public string featureName { get; set; }
        public string remorks { get; set; }
    }
}
