/*
 * The central order record for the moving, freight and worker order types, inherited unchanged by
 * LargeOrder and NoOpenOrder. It gathers the parties who place and serve the order, its addresses
 * and coordinates, the money and payment state, a set of timestamps and many handling flags. The
 * class has no logic, so its status codes are neither checked nor moved forward here.
 */
using System;
using System.Collections.Generic;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单：OrderTypes 1 搬家、2 货运、3 工人；yh* 为老的货主字段，gr* 为老的司机/工人字段
    /// </summary>
    public class Order
    {
        public Guid id { get; set; }
        /// <summary>
        /// Related models such as OrderItem, OrderPackage, OrderEstimate and PhotoRecord point back
        /// to an order through this orderNo string, not through id.
        /// </summary>
        public string orderNo { get; set; }
        public int OrderTypes { get; set; }
        /// <summary>
        /// 1 即时单 2 预约单
        /// </summary>
        public int bookType { get; set; }
        /// <summary>
        /// status is a bare int with no codes defined in this class; cancelStatus, isPay,
        /// reviewStatus and LockStatus each track a separate aspect.
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 0 未取消 1 货主取消 2 司机取消 3 系统取消
        /// </summary>
        public int cancelStatus { get; set; }
        public string cancelRemarks { get; set; }
        public string areaName { get; set; }
        public string channel { get; set; }
        public int TerminalType { get; set; }
        /// <summary>
        /// shipperId and businessId are strings while yhId is a Guid, so comparing an order's
        /// parties with Guid user ids needs a conversion.
        /// </summary>
        public string shipperId { get; set; }
        public string shipperTel { get; set; }
        public Guid yhId { get; set; }
        public string yhName { get; set; }
        public string yhTel { get; set; }
        public string businessId { get; set; }
        public string grName { get; set; }
        /// <summary>
        /// 车型编码（工人单为工种编码）
        /// </summary>
        public int grType { get; set; }
        public string carNo { get; set; }
        public string enterpriseId { get; set; }
        /// <summary>
        /// isCarGroupOrder is an int that takes CarGroupOrderEnum values, and GroupId is a nullable
        /// Guid, the same type as OrderGroup.id.
        /// </summary>
        public int isCarGroupOrder { get; set; }
        public Guid? GroupId { get; set; }
        public int MoveHomeType { get; set; }
        public int CanServicesPeopleCount { get; set; }

        public string startAddress { get; set; }
        public string stopAddress { get; set; }
        public string endAddress { get; set; }
        /// <summary>
        /// The coordinates are decimals, as in OrderItem and OrderAddress, so values pass between
        /// them without floating-point rounding.
        /// </summary>
        public decimal StartAddressesLat { get; set; }
        public decimal StartAddressesLng { get; set; }
        public decimal EndAddressesLat { get; set; }
        public decimal EndAddressesLng { get; set; }
        public decimal totalDistance { get; set; }

        public decimal initOnePrice { get; set; }
        /// <summary>
        /// totalAmount and discountAmount are stored separately, and nothing here says whether
        /// totalAmount is before or after the discount.
        /// </summary>
        public decimal totalAmount { get; set; }
        public decimal discountAmount { get; set; }
        /// <summary>
        /// 0 未支付 1 已支付 2 已付订金/预付款
        /// </summary>
        public int isPay { get; set; }
        /// <summary>
        /// payType holds an eOrderPayType value as an int and is null when no type is set.
        /// </summary>
        public int? payType { get; set; }
        public string transNo { get; set; }

        /// <summary>
        /// bookTime and createTime are non-nullable and read DateTime.MinValue if never set; the
        /// later times are nullable and stay null until they are assigned.
        /// </summary>
        public DateTime bookTime { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? snapTime { get; set; }
        public DateTime? serviceTime { get; set; }
        public DateTime? serviceCompletedTime { get; set; }
        public DateTime? payTime { get; set; }
        public DateTime? finishTime { get; set; }

        public string remark { get; set; }
        public string remark2 { get; set; }
        public string changeStatusNote { get; set; }
        public int survivalState { get; set; }
        public string survivalRemark { get; set; }
        public int ReasonType { get; set; }
        public int LockStatus { get; set; }
        public int IsMatchOrder { get; set; }
        public int FollowOrder { get; set; }
        public int OffLine { get; set; }
        /// <summary>
        /// 审单状态：0 待审
        /// </summary>
        public int reviewStatus { get; set; }
        public string FollowUser { get; set; }
        public string TelRecord { get; set; }
        /// <summary>
        /// OrderFeatureDic, WorkerPic and supplyNotePic are plain strings that this class does not
        /// parse.
        /// </summary>
        public string OrderFeatureDic { get; set; }
        public string WorkerPic { get; set; }
        public string supplyNotePic { get; set; }
        /// <summary>
        /// evaluateID is a non-nullable Guid, so an order whose evaluation was never set holds
        /// Guid.Empty.
        /// </summary>
        public Guid evaluateID { get; set; }

        /// <summary>
        /// 订单服务项（GetOrderInfo 填入）
        /// </summary>
        public List<OrderPackage> Packages { get; set; }
    }
}
