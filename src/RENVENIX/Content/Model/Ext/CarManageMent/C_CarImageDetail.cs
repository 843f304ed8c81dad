/*
 * Holds the image references for one car, one string per image slot, tied to the car through
 * carId, with no logic of its own.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案的证件图片（C_CarResources 或 Picture 的 id）
    /// </summary>
    public class C_CarImageDetail
    {
        public Guid id { get; set; }
        public Guid carId { get; set; }
        /// <summary>
        /// The slots are strings rather than Guids, so an id is kept as text, and a slot that was
        /// never filled reads as null.
        /// </summary>
        public string imgIdCard { get; set; }
        public string imgIdCard2 { get; set; }
        public string imgJiaShiZheng { get; set; }
        public string imgCertificate { get; set; }
        public string imgXinShiZheng { get; set; }
        public string imgDengJiZheng { get; set; }
        public string imgQingZhiBaoDan { get; set; }
        public string imgShangXianBaoDan { get; set; }
    }
}
