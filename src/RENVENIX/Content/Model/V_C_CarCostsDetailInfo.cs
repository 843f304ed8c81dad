/*
 * Row read from a view that joins car info, car costs and car type: the driver, plate, city, car
 * type and status, then each cost amount as a nullable decimal.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车辆费用列表（视图：C_CarInfo、C_CarCostsDetails 与 C_CarType）
    /// </summary>
    public class V_C_CarCostsDetailInfo
    {
        public Guid id { get; set; }
        public string driverName { get; set; }
        public string tel { get; set; }
        public string plateNo { get; set; }
        public string city { get; set; }
        /// <summary>
        /// Nullable Guid, so a car may have no type.
        /// </summary>
        public Guid? carType { get; set; }
        public string typeName { get; set; }
        public int status { get; set; }
        public DateTime C_CarInfo_createTime { get; set; }
        /// <summary>
        /// Every amount is nullable, so null and zero are distinct; handle null before adding them
        /// up.
        /// </summary>
        public decimal? servicesAmount { get; set; }
        public decimal? businessInsuranceAmount { get; set; }
        public decimal? compulsoryInsuranceAmount { get; set; }
        public decimal? trafficOneSeasonAmount { get; set; }
        public decimal? trafficTwoSeasonAmount { get; set; }
        public decimal? trafficThreeSeasonAmount { get; set; }
        public decimal? trafficFourSeasonAmount { get; set; }
        public decimal? discountAmunt { get; set; }
        public decimal? arrearageAmount { get; set; }
        public decimal? totalAmount { get; set; }
    }
}
