/*
 * Records a business cooperation inquiry with contact, city, cooperation type and text; IsHandler
 * and HandlerResult hold the follow-up state.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 商务合作登记
    /// </summary>
    public class BusinessCooperation
    {
        public int Id { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Type { get; set; }
        public string Content { get; set; }
        public bool IsHandler { get; set; }
        public string HandlerResult { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
