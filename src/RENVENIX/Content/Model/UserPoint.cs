/*
 * Pairs a user id string with a city for one shipper.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 货主位置
    /// </summary>
    public class UserPoint
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public string city { get; set; }
    }
}
