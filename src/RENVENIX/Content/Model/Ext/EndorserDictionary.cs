/*
 * A minimal lookup entry that pairs a Guid Id with its text value.
 */
using System;

namespace RENVENIX.Content.Model.Ext
{
    /// <summary>
    /// 代言人职业字典
    /// </summary>
    public class EndorserDictionary
    {
        public Guid Id { get; set; }
        public string value { get; set; }
    }
}
