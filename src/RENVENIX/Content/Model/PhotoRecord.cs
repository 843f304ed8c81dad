/*
 * The photos of an order, found by orderNo: one PictureId plus a string that holds more picture
 * ids.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单照片：完成时的照片和完成前拍的照片（backOrderPic 为逗号分隔的图片 id）
    /// </summary>
    public class PhotoRecord
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public Guid PictureId { get; set; }
        /// <summary>
        /// backOrderPic must be split on commas to get each id, and it is null if it was never set.
        /// </summary>
        public string backOrderPic { get; set; }
        public DateTime createTime { get; set; }
    }
}
