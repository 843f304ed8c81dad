/*
 * Pairs a CarTypeDictionary id with a package id, tying a car type to one of its service items.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型与服务项的关联
    /// </summary>
    public class CarTypePackage
    {
        public Guid id { get; set; }
        public Guid carTypeDictionaryId { get; set; }
        public Guid packageId { get; set; }
    }
}
