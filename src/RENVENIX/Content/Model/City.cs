/*
 * Holds one administrative area per row, with pid holding the parent's code, so provinces, cities
 * and districts form a tree that is walked level by level.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 行政区划：level 1 省，2 市，3 区县；pid 为上级编码
    /// </summary>
    public class City
    {
        public long id { get; set; }
        public string name { get; set; }
        public long pid { get; set; }
        public int level { get; set; }
        public string shorturl1 { get; set; }
        public string shorturl2 { get; set; }
        /// <summary>
        /// 司机、工人招募二维码图片
        /// </summary>
        public string qr1 { get; set; }
        public string qr2 { get; set; }
        /// <summary>
        /// Both QR switches are plain ints rather than bools.
        /// </summary>
        public int isOpenDriverQr { get; set; }
        public int isOpenWorkerQr { get; set; }
    }
}
