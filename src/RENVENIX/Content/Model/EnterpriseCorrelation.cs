/*
 * Binds one shipper user to one enterprise account by their Guid ids, with a free-text note.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 企业与其用户（货主）的绑定
    /// </summary>
    public class EnterpriseCorrelation
    {
        public Guid id { get; set; }
        public Guid enterpriseId { get; set; }
        public Guid userId { get; set; }
        public string remorks { get; set; }
    }
}
