/*
 * Holds the costs for one car record, linked by carId: a service fee, two insurance amounts, four
 * per-season traffic amounts, a discount, arrears and a total.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案的费用
    /// </summary>
    public class C_CarCostsDetails
    {
        public Guid id { get; set; }
        public Guid carId { get; set; }
        /// <summary>
        /// Every amount is nullable, so a missing figure stays null instead of becoming 0, and
        /// totalAmount is stored rather than computed from the others.
        /// </summary>
        public decimal? servicesAmount { get; set; }
        public decimal? businessInsuranceAmount { get; set; }
        public decimal? compulsoryInsuranceAmount { get; set; }
        public decimal? trafficOneSeasonAmount { get; set; }
        public decimal? trafficTwoSeasonAmount { get; set; }
        public decimal? trafficThreeSeasonAmount { get; set; }
        public decimal? trafficFourSeasonAmount { get; set; }
        public decimal? discountAmunt { get; set; }
        /// <summary>欠款</summary>
        public decimal? arrearageAmount { get; set; }
        public decimal? totalAmount { get; set; }
    }
}
