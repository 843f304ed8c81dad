/*
 * A catalogue entry for a work-clothes item, holding its name, cover and detail images, prices,
 * sizes as a JSON string, a per-user purchase cap, a sort order and enable and delete flags. This
 * class neither parses SkuList nor enforces OneUserMaxBuyCount.
 */
using System;

namespace RENVENIX.Content.Model.Ext
{
    /// <summary>
    /// 工服商品
    /// </summary>
    public class WorkClothes
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CoverImage { get; set; }
        public string InfoImageList { get; set; }
        /// <summary>
        /// OriginalPrice and DiscountPrice are separate decimals, and nothing here requires one to
        /// be lower than the other.
        /// </summary>
        public decimal OriginalPrice { get; set; }
        public decimal DiscountPrice { get; set; }
        /// <summary>
        /// 尺码（JSON）
        /// </summary>
        public string SkuList { get; set; }
        public int OneUserMaxBuyCount { get; set; }
        public int Sort { get; set; }
        public bool IsEnable { get; set; }
        /// <summary>
        /// IsEnable and IsDelete are separate flags, so an item can be disabled without being
        /// marked deleted.
        /// </summary>
        public bool IsDelete { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
