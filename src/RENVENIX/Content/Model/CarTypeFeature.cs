/*
 * Links one car type to one feature by pairing a CarTypeDictionary id with a
 * CarTypeFeatureDictionary id.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型与特性的关联
    /// </summary>
    public class CarTypeFeature
    {
        public Guid id { get; set; }
        public Guid carTypeDictionaryId { get; set; }
        public Guid carTypeFeatureDictionaryId { get; set; }
    }
}
