/*
 * Records a large relocation inquiry: contact, city, company and request text, with IsHandle and
 * HandlerResult for the staff follow-up.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 大型搬迁登记
    /// </summary>
    public class BigMoveLog
    {
        public int Id { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string Content { get; set; }
        public bool IsHandle { get; set; }
        public string HandlerResult { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
