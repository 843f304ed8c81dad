/*
 * Reads and writes the Order table through NPoco for single orders, placing and pricing orders,
 * payment notices, pushing new orders to drivers and workers, admin lists and statistics. Every
 * payment entry point runs through MarkPaid, which takes a function that picks the next status
 * from the stored order, so the idempotency and finishTime rules live in one place. List methods
 * build an Sql with Filter, which hands known keys to OrderWhere and turns other Order property
 * names into equality tests, then page it with PageOf. Counters go through Count, and daily series
 * are built by Daily and merged with Days and Get. OrderTypes drives many branches: 3 is a worker
 * order, 2 a freight or group order, and anything else takes the remaining path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// Uses Db, FirstOrDefault, Fetch, FetchTable, Execute, Insert and ToPage inherited from
    /// ServiceBase&lt;Order&gt;; it keeps only constants, so every call works directly against the
    /// database.
    /// </summary>
    public class OrderService : ServiceBase<Order>
    {
        /// <summary>
        /// 已完成（支付完成或订单完成、未取消）的条件
        /// </summary>
        internal const string Finished = " status in (11000,11100,20700,20800,30700,30800) and cancelStatus=0 ";

        /// <summary>
        /// 推送订单的范围（公里）
        /// </summary>
        private const int PushRange = 10;

        #region 结果类型
        /// <summary>
        /// 每日下单数与完成数
        /// </summary>
        public class dtOrder
        {
            /// <summary>
            /// createdate is a yyyy-MM-dd key from Daily; a day missing from one series gets 0 for
            /// that count.
            /// </summary>
            public string createdate { get; set; }
            public int ordercount { get; set; }
            public int finishordercount { get; set; }
        }

        /// <summary>
        /// 每日收入：会员（包月/抢单包）金额与订单金额
        /// </summary>
        public class dtPrice
        {
            /// <summary>
            /// Each amount is a daily sum from its own table; a day on which a table has no rows
            /// gets 0.
            /// </summary>
            public string createdate { get; set; }
            public decimal workervipmonthamount { get; set; }
            public decimal workervipsnapamount { get; set; }
            public decimal drivervipmonthamount { get; set; }
            public decimal drivervipsnapamount { get; set; }
            public decimal orderamount { get; set; }
            public decimal finishorderamount { get; set; }
        }

        /// <summary>
        /// 每日注册数与开通会员数
        /// </summary>
        public class dtUser
        {
            /// <summary>
            /// Counts come from separate tables grouped by their createTime day; absent days in one
            /// table yield 0.
            /// </summary>
            public string createdate { get; set; }
            public int workercount { get; set; }
            public int workervipcount { get; set; }
            public int drivercount { get; set; }
            public int drivervipcount { get; set; }
            public int usercount { get; set; }
        }

        /// <summary>
        /// 计价结果
        /// </summary>
        public class OrderCost
        {
            /// <summary>
            /// Distance is in km rounded to one decimal; Price stays at the package total when no
            /// city rule matches.
            /// </summary>
            public decimal Distance { get; set; }
            public decimal Price { get; set; }
        }
        #endregion

        #region 单个订单
        /// <summary>
        /// 订单及其服务项
        /// </summary>
        public Order GetOrderInfo(string orderNo)
        {
            // Packages are loaded only when the order exists; an unknown order number returns
            // null, which callers such as SnapOrderHt check.
            var order = FirstOrDefault("select * from [Order] where orderNo=@0", orderNo);
            if (order != null)
            {
                order.Packages = Db.Fetch<OrderPackage>("select * from OrderPackage where orderNo=@0", orderNo);
            }
            return order;
        }

        public Order GetOrderByOrderNo(string orderNo)
        {
            return GetOrderInfo(orderNo);
        }

        /// <summary>
        /// 发票所含订单（多个单号以逗号分隔）
        /// </summary>
        public List<Order> GetOrderListByNo(string orderNos)
        {
            // Example: " A1, ,B2" becomes [A1, B2]; null or empty input returns an empty list
            // without a query, so no empty IN list is sent, and NPoco expands the list argument
            // into the IN values.
            var nos = (orderNos ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
            return nos.Count == 0 ? new List<Order>() : Fetch("select * from [Order] where orderNo in (@0) order by createTime desc", nos);
        }

        /// <summary>
        /// 某时刻之后该手机号下的第一个订单（未开通城市的客户是否已下单）
        /// </summary>
        public Order GetHasOrderInfo(DateTime time, string tel)
        {
            // Oldest order at or after time matching either phone column; null when nothing was
            // ordered from that phone since then.
            return FirstOrDefault("select * from [Order] where (shipperTel=@0 or yhTel=@0) and createTime>=@1 order by createTime limit 1", tel, time);
        }

        public Order GetLastOrderByUserId(string userId)
        {
            // Matches shipperId only, unlike the shipper counters that also accept yhId; newest
            // first, so FirstOrDefault gives the latest order.
            return FirstOrDefault("select * from [Order] where shipperId=@0 order by createTime desc", userId);
        }

        /// <summary>
        /// 修改订单状态（拼车订单确认后改为等待支付）
        /// </summary>
        public bool alterOrderStatus(Guid yhId, string orderNo, int status)
        {
            // yhId in the WHERE limits the change to the owner's order; a wrong owner or unknown
            // number changes no row and returns false.
            return Execute("update [Order] set status=@2 where orderNo=@0 and yhId=@1", orderNo, yhId, status) > 0;
        }

        /// <summary>
        /// 货主取消订单
        /// </summary>
        public bool CancelOrder(Guid yhId, string orderNo, string reason)
        {
            // The cancelStatus=0 guard lets the cancel happen once: a repeat call on an already
            // cancelled order matches nothing and returns false.
            return Execute("update [Order] set cancelStatus=1, cancelRemarks=@2 where orderNo=@0 and yhId=@1 and cancelStatus=0", orderNo, yhId, reason) > 0;
        }

        /// <summary>
        /// 后台强制司机抢单
        /// </summary>
        public bool SnapOrderHt(string driverId, string orderNo, decimal distance, decimal lng, decimal lat)
        {
            var order = GetOrderInfo(orderNo);
            // Freight orders (OrderTypes 2) target status 20100 and others HadGrabOrder; Snap
            // refuses if the order already stands at or beyond that value.
            return order != null && Snap(order, "UserBusiness", driverId, order.OrderTypes == 2 ? 20100 : (int)OrderStatus.HadGrabOrder, distance, lng, lat);
        }

        /// <summary>
        /// 后台强制工人抢单
        /// </summary>
        public bool SnapWorkerOrderHt(string workerId, string orderNo, decimal distance, decimal lng, decimal lat)
        {
            var order = GetOrderInfo(orderNo);
            // Workers come from UserWorker; Snap fills carNo only when the table has that column,
            // so workers get null.
            return order != null && Snap(order, "UserWorker", workerId, (int)OrderStatus.Wworkergrabcomplete, distance, lng, lat);
        }

        private bool Snap(Order order, string userTable, string userId, int status, decimal distance, decimal lng, decimal lat)
        {
            // The table name comes from the two callers and is spliced into the query text, while
            // the id stays a parameter.
            var user = FetchTable("select * from [" + userTable + "] where id=@0", userId);
            // Refuses when the user id is unknown, the order is cancelled, or its status already
            // reached the target, so an order at 20100 cannot be snapped again to 20100.
            if (user.Rows.Count == 0 || order.cancelStatus != 0 || order.status >= status)
            {
                return false;
            }
            var row = user.Rows[0];
            // snapTime set here is what GetOrderAvgResponseTime later subtracts createTime from.
            Execute("update [Order] set businessId=@1, grName=@2, carNo=@3, status=@4, snapTime=getdate() where orderNo=@0",
                order.orderNo, userId, row["name"], user.Columns.Contains("carNo") ? row["carNo"] : null, status);
            // Each successful snap leaves one SnapOrderTbl row holding the distance and
            // coordinates the caller passed in.
            Db.Insert(new SnapOrderTbl { id = Guid.NewGuid(), orderNo = order.orderNo, userId = userId, OrderTypes = order.OrderTypes, lng = lng, lat = lat, distance = distance, createTime = DateTime.Now });
            return true;
        }
        #endregion

        #region 下单与计价
        /// <summary>
        /// 工人下单：写入订单、地址项和服务项，返回订单号
        /// </summary>
        public string AddMyOrder(string userId, AddMyOrderInput input, decimal totalAmount, string userDiscountId, string remark, bool isPrePay, decimal discountAmount)
        {
            // Customer name and phone come from UserShipper; an unknown userId leaves both null
            // instead of failing.
            var shipper = FetchTable("select name, tel from UserShipper where id=@0", userId);
            // Null addresses become an empty list and start and end fall back to blank
            // OrderAddress objects, so an order without addresses still inserts; with one address
            // start and end are the same entry.
            var addresses = input.Addresses ?? new List<OrderAddress>();
            var start = addresses.FirstOrDefault() ?? new OrderAddress();
            var end = addresses.LastOrDefault() ?? new OrderAddress();
            // BookType 0 means unset and becomes Immediate; status starts at WaitPay when
            // prepayment is required, else WaitGrabOrder. stopAddress joins only the middle titles
            // with "|": addresses A, B, C, D give "B|C", while one or two addresses make Take(0)
            // and leave it empty.
            var order = new Order
            {
                id = Guid.NewGuid(),
                orderNo = RENVENIX.Common.Utils.GetOrderNumber(),
                OrderTypes = 3,
                grType = input.WorkerType,
                areaName = input.City,
                TerminalType = input.TerminalType,
                bookType = input.BookType == 0 ? (int)OrderType.Immediate : (int)input.BookType,
                bookTime = input.BookTime,
                createTime = DateTime.Now,
                shipperId = userId,
                yhId = userId.ToGuid(),
                yhName = shipper.Rows.Count > 0 ? shipper.Rows[0]["name"] as string : null,
                yhTel = shipper.Rows.Count > 0 ? shipper.Rows[0]["tel"] as string : null,
                startAddress = start.Title,
                StartAddressesLat = start.Lat,
                StartAddressesLng = start.Lng,
                stopAddress = string.Join("|", addresses.Skip(1).Take(Math.Max(addresses.Count - 2, 0)).Select(a => a.Title)),
                endAddress = end.Title,
                EndAddressesLat = end.Lat,
                EndAddressesLng = end.Lng,
                totalDistance = Distance(addresses),
                initOnePrice = totalAmount,
                totalAmount = totalAmount,
                discountAmount = discountAmount,
                remark = remark,
                status = isPrePay ? (int)OrderStatus.WaitPay : (int)OrderStatus.WaitGrabOrder
            };
            // shipperTel mirrors yhTel so the shippertel filter, the per-phone de-duplication and
            // GetHasOrderInfo find the order by either column.
            order.shipperTel = order.yhTel;
            Insert(order);
            for (int i = 0; i < addresses.Count; i++)
            {
                var a = addresses[i];
                // type 1 marks the first address, 3 the last and 2 those between; a single address
                // gets 1 because the first test wins. sortId keeps the input order.
                Db.Insert(new OrderItem { id = Guid.NewGuid(), orderNo = order.orderNo, type = i == 0 ? 1 : i == addresses.Count - 1 ? 3 : 2, title = a.Title, address = a.Name, lat = a.Lat, lng = a.Lng, sortId = i, createTime = order.createTime });
            }
            foreach (var p in input.Packages ?? new List<OrderPackageInput>())
            {
                // One row per package line with its count; prices are not copied here,
                // GetOrderCost reads them from Package.
                Db.Insert(new OrderPackage { id = Guid.NewGuid(), orderNo = order.orderNo, packageId = p.Id, count = p.Count, createTime = order.createTime });
            }
            if (!string.IsNullOrEmpty(userDiscountId))
            {
                // The coupon is marked used (status 1) only when an id is given; AddGroupOrder
                // passes null, so group orders never consume one.
                Execute("update UserDiscount set status=1, useDate=getdate() where id=@0", userDiscountId);
            }
            return order.orderNo;
        }

        /// <summary>
        /// 车队下单：写入一张车型订单（未处理），挂在车队订单组下，返回订单号
        /// </summary>
        public string AddGroupOrder(string userId, AddOrderInput input, decimal totalAmount, string remark, string groupId)
        {
            // Reuses AddMyOrder with CarType as grType, no coupon, no prepayment and zero
            // discount, then rewrites the fields that differ for group orders.
            var orderNo = AddMyOrder(userId, new AddMyOrderInput { WorkerType = (int)input.CarType, City = input.City, TerminalType = input.TerminalType, BookType = input.BookType, BookTime = input.BookTime, Addresses = input.Addresses, Packages = input.Packages },
                totalAmount, null, remark, false, 0);
            // Turns the inserted worker-type row into a freight (2) group order at status 0, the
            // 未处理 state that PushOrderMsgByDistance moves to 1; GroupId ties it to its OrderGroup
            // row.
            Execute("update [Order] set OrderTypes=2, status=0, isCarGroupOrder=1, GroupId=@1 where orderNo=@0", orderNo, groupId);
            return orderNo;
        }

        /// <summary>
        /// 按城市车型的计价规则计算费用：起步价 + 超出起步里程的里程费 + 搬运费 + 服务项
        /// </summary>
        public OrderCost GetOrderCost(GetOrderChargeInput input, string userId, int orderTypes)
        {
            var cost = new OrderCost { Distance = Distance(input.Addresses ?? new List<OrderAddress>()) };
            // The rule is chosen by city name plus numeric car type; a null CarType looks up car
            // type 0, and only the first matching row is used.
            var rule = FetchTable("select r.* from AreaPriceRule r join City c on c.id=r.cityId where c.name=@0 and r.carTypeId=@1",
                input.City, input.CarType == null ? 0 : Convert.ToInt32(input.CarType));
            if (rule.Rows.Count > 0)
            {
                var r = rule.Rows[0];
                // Example: startMileagePrice 50, startMileage 5, overStartMileagePrice 4 and 8.3
                // km give 50 + 3.3 × 4 = 63.2; with NeedManual > 0 the manpowerPrice is added.
                // Distances under the start mileage add nothing because of Math.Max.
                cost.Price = Convert.ToDecimal(r["startMileagePrice"])
                    + Math.Max(cost.Distance - Convert.ToDecimal(r["startMileage"]), 0) * Convert.ToDecimal(r["overStartMileagePrice"])
                    + (input.NeedManual > 0 ? Convert.ToDecimal(r["manpowerPrice"]) : 0);
            }
            foreach (var p in input.Packages ?? new List<OrderPackageInput>())
            {
                // Each package adds price × count; an unknown id contributes 0 through
                // coalesce(max(price),0) rather than a null.
                cost.Price += Db.ExecuteScalar<decimal>("select coalesce(max(price),0) from Package where id=@0", p.Id) * p.Count;
            }
            return cost;
        }

        /// <summary>
        /// 依次经过各地址的直线距离（公里，一位小数）
        /// </summary>
        private static decimal Distance(List<OrderAddress> addresses)
        {
            decimal km = 0;
            // Sums straight legs between consecutive points, not a road route; fewer than two
            // addresses give 0. Example: legs of 3.24 and 5.07 km sum to 8.31 and round to 8.3.
            for (int i = 1; i < addresses.Count; i++)
            {
                km += Km(addresses[i - 1].Lat, addresses[i - 1].Lng, addresses[i].Lat, addresses[i].Lng);
            }
            return Math.Round(km, 1);
        }

        /// <summary>
        /// 两点间球面距离（公里）
        /// </summary>
        internal static decimal Km(decimal lat1, decimal lng1, decimal lat2, decimal lng2)
        {
            // Haversine form: degrees become radians and h combines the latitude and longitude
            // differences; the result is 2R·asin(√h) with 12742 as the 2R factor in km.
            double r = Math.PI / 180, a = (double)lat1 * r, b = (double)lat2 * r;
            double h = Math.Pow(Math.Sin((b - a) / 2), 2) + Math.Cos(a) * Math.Cos(b) * Math.Pow(Math.Sin(((double)lng2 - (double)lng1) * r / 2), 2);
            // Math.Min keeps rounding error from lifting the asin argument above 1, where
            // Math.Asin would return NaN.
            return (decimal)(12742 * Math.Asin(Math.Min(1, Math.Sqrt(h))));
        }
        #endregion

        #region 支付
        /// <summary>
        /// 搬家、货运订单付清：已支付，状态改为支付完成
        /// </summary>
        public bool PayOrder(string orderNo, int payType, string tradeNo)
        {
            // PaidStatus picks the end status by type, so this target always equals the paid
            // status and MarkPaid also sets finishTime.
            return MarkPaid(orderNo, 1, payType, tradeNo, o => PaidStatus(o.OrderTypes));
        }

        /// <summary>
        /// 工人订单付清：已支付，状态改为支付完成
        /// </summary>
        public bool PayWorkerOrder(string orderNo, int payType, string tradeNo)
        {
            // Always Wpaid, which matches PaidStatus only for OrderTypes 3; for other types
            // MarkPaid writes Wpaid but leaves finishTime untouched.
            return MarkPaid(orderNo, 1, payType, tradeNo, o => (int)OrderStatus.Wpaid);
        }

        /// <summary>
        /// 议价（客户出价）订单付款：已支付；待付订金的单进入待抢单，待支付的单改为支付完成
        /// </summary>
        public bool PayOrderBargain(string orderNo, int payType, string tradeNo)
        {
            // Orders waiting for a deposit go to the grab queue; statuses 10901, 10902, 20601 and
            // 30601 jump to the paid status for the type; any other status is kept while isPay
            // still becomes 1.
            return MarkPaid(orderNo, 1, payType, tradeNo, o => WaitingDeposit(o) ? WaitGrab(o)
                : o.status == 10901 || o.status == 10902 || o.status == 20601 || o.status == 30601 ? PaidStatus(o.OrderTypes) : o.status);
        }

        /// <summary>
        /// 订金已付：待付订金的单进入待抢单
        /// </summary>
        public bool PayPreOrder(string orderNo, int payType, string tradeNo)
        {
            // isPay 2 records a deposit; orders past the deposit stage keep their status but still
            // get the payment fields written.
            return MarkPaid(orderNo, 2, payType, tradeNo, o => WaitingDeposit(o) ? WaitGrab(o) : o.status);
        }

        /// <summary>
        /// 随时预付（地址页预付订金或服务后预付款）：待付订金的单进入待抢单，待支付的搬家单改为已支付预付款
        /// </summary>
        public bool PayPreOrderOnAnyTime(string orderNo, int payType, string tradeNo)
        {
            // Example: a non-freight order at status 0 goes to WaitGrabOrder, an order at Pay
            // becomes modulePay, and any other status stays as is.
            return MarkPaid(orderNo, 2, payType, tradeNo, o => WaitingDeposit(o) ? WaitGrab(o) : o.status == (int)OrderStatus.Pay ? (int)OrderStatus.modulePay : o.status);
        }

        /// <summary>
        /// 重置订单后重新付订金：订单回到待抢单
        /// </summary>
        public bool ResetOrderPayPre(string orderNo, int payType, string tradeNo)
        {
            // WaitGrab itself is the status function, so MarkPaid already writes the queue status;
            // if MarkPaid returns early because the order is fully paid, the reset below still
            // runs.
            if (!MarkPaid(orderNo, 2, payType, tradeNo, WaitGrab))
            {
                return false;
            }
            // Clears the cancel flag and the assigned driver so the order can be grabbed again;
            // the order is read again only to compute WaitGrab from its type.
            Execute("update [Order] set cancelStatus=0, businessId=null, status=@1 where orderNo=@0", orderNo, WaitGrab(GetOrderInfo(orderNo)));
            return true;
        }

        /// <summary>
        /// 微信扫码付款：流水标记已支付，再按订单类型付清订单
        /// </summary>
        public bool PayScanOrder(string outTradeNo, string transactionId)
        {
            // The transaction log for outTradeNo is marked paid with the gateway transaction id
            // before the order itself is touched.
            var logService = new OrderTransactionLogService();
            var log = logService.GetTransaction(outTradeNo);
            // Without a log entry, outTradeNo is used directly as the order number.
            string orderNo = log?.orderNo ?? outTradeNo;
            if (log != null)
            {
                log.status = 1;
                log.outno = transactionId;
                logService.Save(log);
            }
            var order = FirstOrDefault("select * from [Order] where orderNo=@0", orderNo);
            if (order == null)
            {
                return false;
            }
            // Worker orders (OrderTypes 3) take the worker path and all others PayOrder, both
            // recording WeChat as the pay type.
            return order.OrderTypes == 3 ? PayWorkerOrder(orderNo, (int)eOrderPayType.微信支付, transactionId) : PayOrder(orderNo, (int)eOrderPayType.微信支付, transactionId);
        }

        /// <summary>
        /// 记录支付（isPay 1 付清，2 订金/预付款）并改状态；已付清的单重复通知也返回 true
        /// </summary>
        private bool MarkPaid(string orderNo, int isPay, int payType, string tradeNo, Func<Order, int> nextStatus)
        {
            var order = FirstOrDefault("select * from [Order] where orderNo=@0", orderNo);
            if (order == null)
            {
                return false;
            }
            // An order already paid in full, or a repeat of the same kind of payment with the same
            // trade number, returns true without writing. A deposit (isPay 2) followed by a full
            // payment (isPay 1) still goes through.
            if (order.isPay == 1 || (order.isPay == isPay && order.transNo == tradeNo))
            {
                return true;
            }
            // nextStatus sees the order as stored before this update.
            int status = nextStatus(order);
            // Example: a freight order whose next status is DelayOrderF gets done = true, so
            // finishTime is filled with now unless it already holds a value.
            bool done = status == PaidStatus(order.OrderTypes);
            // @5 carries done as 1 or 0 for the CASE; payTime, payType and transNo are overwritten
            // on every payment that gets this far.
            Execute("update [Order] set isPay=@1, payType=@2, transNo=@3, status=@4, payTime=getdate(), finishTime=case when @5=1 then coalesce(finishTime, getdate()) else finishTime end where orderNo=@0",
                orderNo, isPay, payType, tradeNo, status, done ? 1 : 0);
            return true;
        }

        private static bool WaitingDeposit(Order order)
        {
            // Status 0 and WaitPay both count as waiting for a deposit.
            return order.status == 0 || order.status == (int)OrderStatus.WaitPay;
        }

        private static int WaitGrab(Order order)
        {
            // Freight orders wait in SCALEWAITGRABEDORDER, every other type in WaitGrabOrder.
            return order.OrderTypes == 2 ? (int)OrderStatus.SCALEWAITGRABEDORDER : (int)OrderStatus.WaitGrabOrder;
        }

        private static int PaidStatus(int orderTypes)
        {
            // 3 maps to Wpaid, 2 to DelayOrderF and any other type to Paid; MarkPaid compares
            // against this to decide whether to set finishTime.
            return orderTypes == 3 ? (int)OrderStatus.Wpaid : orderTypes == 2 ? (int)StatusDelayBook.DelayOrderF : (int)OrderStatus.Paid;
        }
        #endregion

        #region 推送与消息
        /// <summary>
        /// 把订单推给出发地附近的司机（记录推送）；未推送过的拼车单改为 1（待接单）并累计组的推送数
        /// </summary>
        public int PushOrderMsgByDistance(Guid yhId, string orderNo, int pushType)
        {
            // yhId must match, so only the owner's order is pushed; otherwise 0 is returned and
            // nothing is logged or sent.
            var order = FirstOrDefault("select * from [Order] where orderNo=@0 and yhId=@1", orderNo, yhId);
            if (order == null)
            {
                return 0;
            }
            // Loads every driver with a DriverPoint row and filters by distance in memory; a
            // driver with several point rows is checked once per row.
            var drivers = FetchTable("select b.id, b.mobileId, p.lng, p.lat from UserBusiness b join DriverPoint p on p.userId=b.id");
            int count = 0;
            var mobileIds = new List<string>();
            foreach (DataRow d in drivers.Rows)
            {
                // Measured from the order's start coordinates to the driver's stored point.
                decimal km = Km(order.StartAddressesLat, order.StartAddressesLng, Convert.ToDecimal(d["lat"]), Convert.ToDecimal(d["lng"]));
                // Inclusive bound: a driver 10.0 km away is pushed, one at 10.01 km is not.
                if (km <= PushRange)
                {
                    AddPushLog(order.orderNo, d, pushType, km);
                    mobileIds.Add(Convert.ToString(d["mobileId"]));
                    // count includes drivers with an empty mobileId; they are logged but
                    // PushToDevices drops them.
                    count++;
                }
            }
            // One push goes to all collected devices at once, with "2" targeting the driver app.
            PushToDevices(order, mobileIds, "2");
            // Only a group order still at 未处理 (0) changes, so pushing it again leaves its status
            // and the group counter alone.
            if (order.isCarGroupOrder == (int)CarGroupOrderEnum.拼车订单 && order.status == (int)Enum.OrderStatus.未处理)
            {
                Execute("update [Order] set status=1 where orderNo=@0", orderNo);
                // pushStatus rises by one for each group order that passes this step the first
                // time.
                Execute("update OrderGroup set pushStatus=pushStatus+1 where id=@0", order.GroupId.ToString());
            }
            return count;
        }

        /// <summary>
        /// 把工人订单推给同城的工人（记录推送）
        /// </summary>
        public int PushGrOrderMsgByCity(Guid yhId, string orderNo, int pushType)
        {
            var order = FirstOrDefault("select * from [Order] where orderNo=@0 and yhId=@1", orderNo, yhId);
            if (order == null)
            {
                return 0;
            }
            // Workers match when their city or areaName equals the order's areaName exactly; no
            // distance is measured, so their logs record 0 km.
            var workers = FetchTable("select id, mobileId from UserWorker where city=@0 or areaName=@0", order.areaName);
            foreach (DataRow w in workers.Rows)
            {
                AddPushLog(order.orderNo, w, pushType, 0);
            }
            PushToDevices(order, workers.Rows.Cast<DataRow>().Select(w => Convert.ToString(w["mobileId"])), "3");
            // Returns every matching worker, including those without a device id.
            return workers.Rows.Count;
        }

        /// <summary>
        /// 把订单推送到这些设备（app "2" 司机端、"3" 工人端）；没有设备时不推
        /// </summary>
        private static void PushToDevices(Order order, IEnumerable<string> mobileIds, string app)
        {
            // Empty ids are dropped and duplicates removed, so a device shared by several rows
            // receives one push.
            string[] ids = mobileIds.Where(m => !string.IsNullOrEmpty(m)).Distinct().ToArray();
            if (ids.Length > 0)
            {
                // The text carries city and order number, orderNo also travels as extra data, and
                // the last flag passed is the inverse of ConfigService.IsDev.
                Jpush.PushMessageToAll("新订单：" + order.areaName + " " + order.orderNo, app, new Dictionary<string, string> { { "orderNo", order.orderNo } }, 120, !ConfigService.IsDev, ids);
            }
        }

        private void AddPushLog(string orderNo, DataRow user, int pushType, decimal km)
        {
            // range stores PushRange even for worker pushes; distance is rounded to two decimals,
            // so 3.456 km becomes 3.46.
            Db.Insert(new PushOrderRecordLog
            {
                id = Guid.NewGuid(),
                orderNo = orderNo,
                userId = Convert.ToString(user["id"]),
                mobileId = Convert.ToString(user["mobileId"]),
                pushType = pushType,
                range = PushRange,
                distance = Math.Round(km, 2),
                createTime = DateTime.Now
            });
        }

        /// <summary>
        /// 给用户发一条系统消息（getType 为 DTEnum.MsgGetType，appType 1 用户端 2 司机端 3 工人端）
        /// </summary>
        public int SendSysMsg(object userId, string title, string content, RENVENIX.Common.DTEnum.MsgGetType getType, int appType = 1)
        {
            // messageType, sendType and orderNo are left unset; userId is stored as text and the
            // return value is the affected row count, 1 on success.
            return Execute("insert into [Message] (id, userId, title, content, getType, userType, createTime) values (@0, @1, @2, @3, @4, @5, getdate())",
                Guid.NewGuid().ToString(), Convert.ToString(userId), title, content, Convert.ToInt32(getType), appType);
        }
        #endregion

        #region 列表
        /// <summary>
        /// 订单列表：quchong=1 时每个客户手机号只取最新一单
        /// </summary>
        public Repository.Page<Order> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy, string quchong)
        {
            var sql = Filter("select * from [Order]", where);
            if (quchong == "1")
            {
                // Keeps an order only if no order with the same shipperTel is newer, so three
                // orders from one phone leave the latest; rows with null shipperTel never compare
                // equal and all stay.
                sql.Append("and not exists (select 1 from [Order] o2 where o2.shipperTel=[Order].shipperTel and o2.createTime>[Order].createTime)");
            }
            return PageOf(pageIndex, pageSize, sql, orderBy);
        }

        /// <summary>
        /// 带照片（完成单、工人、补单照片）的订单列表
        /// </summary>
        public Repository.Page<Order> Page2(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy, string ordertypes)
        {
            // An order appears only if at least one of the three picture columns is non-empty.
            var sql = Filter("select * from [Order]", where)
                .Append("and (coalesce(OrderFeatureDic,'')<>'' or coalesce(WorkerPic,'')<>'' or coalesce(supplyNotePic,'')<>'')");
            // An ordertypes value that ToInt turns into 0 or less adds no filter.
            if (ordertypes.ToInt() > 0)
            {
                sql.Append("and OrderTypes=@0", ordertypes.ToInt());
            }
            return PageOf(pageIndex, pageSize, sql, orderBy);
        }

        /// <summary>
        /// 管理员所在区域的订单列表（区域由条件 city 给出）
        /// </summary>
        public Repository.Page<Order> PlacePage(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // An empty quchong means no per-phone de-duplication.
            return Page(pageIndex, pageSize, where, orderBy, "");
        }

        public decimal getTotalAmount(Dictionary<string, string> where)
        {
            // coalesce turns a sum over no rows into 0.
            return Db.ExecuteScalar<decimal>(Filter("select coalesce(sum(totalAmount),0) from [Order]", where));
        }

        /// <summary>
        /// 已支付订单的金额合计
        /// </summary>
        public decimal getTotalPayAmount(Dictionary<string, string> where)
        {
            // Same filter plus isPay=1, so deposit-only orders (isPay 2) are not summed.
            return Db.ExecuteScalar<decimal>(Filter("select coalesce(sum(totalAmount),0) from [Order]", where).Append("and isPay=1"));
        }

        public decimal getPlaceTotalAmount(Dictionary<string, string> where)
        {
            return getTotalAmount(where);
        }

        public decimal getPlaceTotalPayAmount(Dictionary<string, string> where)
        {
            return getTotalPayAmount(where);
        }

        /// <summary>
        /// 已完成（state 1）或已取消（state 2）的订单
        /// </summary>
        public List<Order> GetFinishedOrCancelOrderCount(Dictionary<string, string> where, int state, string orderBy)
        {
            // A state other than 1 or 2 returns the filtered list with no state condition.
            var sql = Filter("select * from [Order]", where);
            if (state == 1)
            {
                sql.Append("and" + Finished);
            }
            else if (state == 2)
            {
                sql.Append("and cancelStatus<>0");
            }
            // orderBy is appended as raw text, so it must carry its own "order by" clause; null
            // adds nothing.
            return Db.Fetch<Order>(sql.Append(orderBy ?? ""));
        }

        /// <summary>
        /// 订单数据筛选：车型、年/月/日、即时或预约、进行中/已完成/已取消、城市
        /// </summary>
        public List<Order> OrderDiscountDataPage(Dictionary<string, string> where, string orderBy)
        {
            // Uses its own keys instead of Filter; empty values and unknown keys are skipped.
            var sql = new Sql("select * from [Order] where 1=1");
            foreach (var kv in where.Where(kv => !string.IsNullOrEmpty(kv.Value)))
            {
                switch (kv.Key)
                {
                    case "cartype": sql.Append("and grType=@0", kv.Value.ToInt()); break;
                    case "year": sql.Append("and year(createTime)=@0", kv.Value.ToInt()); break;
                    case "month": sql.Append("and date_format(createTime,'%Y-%m')=@0", kv.Value); break;
                    // An unparsable day leaves DateTime.MinValue, and the query then filters on
                    // that date.
                    case "day": DateTime.TryParse(kv.Value, out var day); sql.Append("and date(createTime)=@0", day.Date); break;
                    case "bookType": sql.Append("and bookType=@0", kv.Value.ToInt()); break;
                    // Not cancelled and not in the status list that Finished uses.
                    case "hungorder": sql.Append("and cancelStatus=0 and status not in (11000,11100,20700,20800,30700,30800)"); break;
                    case "finishedorder": sql.Append("and" + Finished); break;
                    case "cancelorder": sql.Append("and cancelStatus<>0"); break;
                    case "areaname": sql.Append("and areaName like @0", "%" + kv.Value + "%"); break;
                }
            }
            return Db.Fetch<Order>(sql.Append(orderBy ?? ""));
        }

        public List<Order> GetListByDate(string star, string end)
        {
            // end is exclusive and both strings must parse, otherwise DateTime.Parse throws.
            return Fetch("select * from [Order] where createTime>=@0 and createTime<@1 order by createTime", DateTime.Parse(star), DateTime.Parse(end));
        }

        /// <summary>
        /// 最新 100 个该工种的工人订单
        /// </summary>
        public List<Order> GetOrderListTop100(int workerType)
        {
            return Fetch("select * from [Order] where OrderTypes=3 and grType=@0 order by createTime desc limit 100", workerType);
        }

        public Repository.Page<Order> GetShipperTotalOrderList(string shipperId, int pageIndex, int pageSize)
        {
            // Matches either shipper column, newest first.
            return PageOf(pageIndex, pageSize, new Sql("select * from [Order] where (shipperId=@0 or yhId=@0)", shipperId), " order by createTime desc");
        }

        public Repository.Page<Order> GetDriverOrderList(string driverId, int pageIndex, int pageSize)
        {
            return PageOf(pageIndex, pageSize, new Sql("select * from [Order] where businessId=@0", driverId), " order by createTime desc");
        }

        public Repository.Page<Order> GetWorkerOrderList(string workerId, int pageIndex, int pageSize)
        {
            return PageOf(pageIndex, pageSize, new Sql("select * from [Order] where businessId=@0 and OrderTypes=3", workerId), " order by createTime desc");
        }

        /// <summary>
        /// 企业订单（id 为空时取条件 enterprise）
        /// </summary>
        public Repository.Page<Order> GetListByEnterpriseUserId(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy, string enterpriseId)
        {
            // A non-empty enterpriseId adds its condition on top of any enterprise key in where.
            var sql = Filter("select * from [Order]", where);
            if (!string.IsNullOrEmpty(enterpriseId))
            {
                sql.Append("and enterpriseId=@0", enterpriseId);
            }
            return PageOf(pageIndex, pageSize, sql, orderBy);
        }

        public Repository.Page<Order> GetListByEnterpriseUserId2(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return PageOf(pageIndex, pageSize, Filter("select * from [Order]", where), orderBy);
        }

        /// <summary>
        /// 订单热力图：出发地坐标及单数
        /// </summary>
        public List<OrderGps> GetAllOrderGps(string star, string end, string orderTypes, string city)
        {
            // Orders with a zero start latitude are left out of the heat map.
            var sql = new Sql("select StartAddressesLng as lng, StartAddressesLat as lat, count(*) as [count] from [Order] where StartAddressesLat<>0");
            if (!string.IsNullOrEmpty(star))
            {
                sql.Append("and createTime>=@0", DateTime.Parse(star));
            }
            if (!string.IsNullOrEmpty(end))
            {
                // end is a day and is made inclusive by comparing below the following midnight.
                sql.Append("and createTime<@0", DateTime.Parse(end).AddDays(1));
            }
            if (orderTypes.ToInt() > 0)
            {
                sql.Append("and OrderTypes=@0", orderTypes.ToInt());
            }
            if (!string.IsNullOrEmpty(city))
            {
                sql.Append("and areaName like @0", "%" + city + "%");
            }
            // Groups by exact coordinates, so count is the number of orders starting at the same
            // point.
            return Db.Fetch<OrderGps>(sql.Append("group by StartAddressesLng, StartAddressesLat"));
        }

        /// <summary>
        /// 跟单人列表
        /// </summary>
        public List<string> GetByFollow()
        {
            // Distinct, non-empty follower names in alphabetical order.
            return Db.Fetch<string>("select distinct FollowUser from [Order] where coalesce(FollowUser,'')<>'' order by FollowUser");
        }

        /// <summary>
        /// 各城市订单数（areaName, ct）
        /// </summary>
        public DataTable CountOrderByArea()
        {
            return FetchTable("select areaName, count(*) as ct from [Order] group by areaName order by ct desc");
        }

        private Sql Filter(string select, Dictionary<string, string> where)
        {
            var sql = new Sql(select + " where 1=1");
            // A null dictionary yields just "where 1=1", so every row matches.
            foreach (var kv in where ?? new Dictionary<string, string>())
            {
                // Known keys go to Where first; a key it does not handle becomes an equality test
                // only if it names an Order property, ignoring case. Keys matching neither are
                // dropped.
                if (!string.IsNullOrEmpty(kv.Value) && !Where(sql, kv.Key, kv.Value)
                    && typeof(Order).GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null)
                {
                    // The key reaches the text only after matching an Order property, and the
                    // value stays a parameter.
                    sql.Append("and [" + kv.Key + "]=@0", kv.Value);
                }
            }
            return sql;
        }

        private Repository.Page<Order> PageOf(int pageIndex, int pageSize, Sql sql, string orderBy)
        {
            // pageIndex below 1 is raised to 1; orderBy is appended as given.
            return ToPage(Db.Page<Order>(Math.Max(pageIndex, 1), pageSize, sql.Append(orderBy ?? "")));
        }

        /// <summary>
        /// Routes ServiceBase's filter hook to the shared OrderWhere switch.
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            return OrderWhere(sql, key, value);
        }

        /// <summary>
        /// 订单列表的查询条件（订单、大件订单、未开通城市订单共用）
        /// </summary>
        internal static bool OrderWhere(Sql sql, string key, string value)
        {
            // Keys match case-insensitively; returning true tells Filter the key is consumed even
            // when no SQL was added.
            switch (key.ToLower())
            {
                case "shippertel":
                    // One value searches both phone columns and the order number.
                    sql.Append("and (shipperTel=@0 or yhTel=@0 or orderNo=@0)", value);
                    return true;
                case "ordertypes":
                    if (value.ToInt() > 0)
                    {
                        sql.Append("and OrderTypes=@0", value.ToInt());
                    }
                    return true;
                case "status":
                    // ToInt(-1) turns an unparsable value into -1 so it adds nothing, while "0"
                    // still filters status 0.
                    if (value.ToInt(-1) >= 0)
                    {
                        sql.Append("and status=@0", value.ToInt());
                    }
                    return true;
                case "cartype":
                    sql.Append("and grType=@0", value.ToInt());
                    return true;
                case "lockstatus":
                    sql.Append("and LockStatus=@0", value.ToInt());
                    return true;
                case "city":
                    sql.Append("and areaName like @0", "%" + value + "%");
                    return true;
                case "drivername":
                    sql.Append("and grName like @0", "%" + value + "%");
                    return true;
                case "enterprise":
                    sql.Append("and enterpriseId=@0", value);
                    return true;
                case "amount":
                    if (value == "1")
                    {
                        sql.Append("and totalAmount>0");
                    }
                    return true;
                case "presnap":
                    if (value == "1")
                    {
                        // Orders not yet taken, not cancelled and in status 10000 or 20000.
                        sql.Append("and businessId is null and cancelStatus=0 and status in (10000,20000)");
                    }
                    return true;
                case "cancelorder":
                    // 1（或 businessId is not null 片段）：已接单后取消；其他：未接单取消
                    sql.Append(value == "1" || value.Contains("not null") ? "and businessId is not null and cancelStatus<>0" : "and businessId is null and cancelStatus<>0");
                    return true;
                case "star":
                case "end":
                    // "列名,时间" 或 "时间"，列名限于 createTime/bookTime/finishTime
                    var parts = value.Split(',');
                    // Example: "bookTime,<time>" compares bookTime; "foo,<time>" or a bare time
                    // uses createTime. star is inclusive and end exclusive.
                    string column = parts.Length > 1 && new[] { "createTime", "bookTime", "finishTime" }.Contains(parts[0]) ? parts[0] : "createTime";
                    sql.Append("and [" + column + "]" + (key.ToLower() == "star" ? ">=" : "<") + "@0", DateTime.Parse(parts[parts.Length - 1]));
                    return true;
            }
            // false lets Filter try the key as an Order column.
            return false;
        }
        #endregion

        #region 统计
        /// <summary>
        /// 工人接的工单总数
        /// </summary>
        public int GeWorkerSnapTotalCount(string userId)
        {
            // Worker orders are OrderTypes 3; the driver counters below exclude that type.
            return Count("businessId=@0 and OrderTypes=3", userId);
        }

        /// <summary>
        /// 司机接的订单总数
        /// </summary>
        public int GetDriverSnapTotalCount(string userId)
        {
            return Count("businessId=@0 and OrderTypes<>3", userId);
        }

        public int DriverSnapOrder(string driverId)
        {
            return GetDriverSnapTotalCount(driverId);
        }

        public int DriverFinishedOrder(string driverId)
        {
            // Finished follows "and" directly; the leading space in the constant keeps the SQL
            // words apart.
            return Count("businessId=@0 and OrderTypes<>3 and" + Finished, driverId);
        }

        /// <summary>
        /// 司机完成且获五星评价的订单数
        /// </summary>
        public int DriverFinishedFiveStarOrder(string driverId)
        {
            // An order counts when any Comment row for it has five stars.
            return Count("businessId=@0 and OrderTypes<>3 and" + Finished + "and orderNo in (select orderNo from Comment where star=5)", driverId);
        }

        /// <summary>
        /// 司机近 7 天接单数
        /// </summary>
        public int GetDriverOrderByDayCount(string driverId)
        {
            // Counted by createTime from midnight seven days ago, with no type filter, so worker
            // orders on that businessId also count.
            return Count("businessId=@0 and createTime>=@1", driverId, DateTime.Today.AddDays(-7));
        }

        /// <summary>
        /// 司机近 30 天接单数
        /// </summary>
        public int GetDriverOrderByMonthCount(string driverId)
        {
            return Count("businessId=@0 and createTime>=@1", driverId, DateTime.Today.AddDays(-30));
        }

        /// <summary>
        /// 司机所在城市近 7 天的订单总数
        /// </summary>
        public int GetDriverTotalOrderByDayCount(string driverId)
        {
            return CityCount(driverId, DateTime.Today.AddDays(-7));
        }

        /// <summary>
        /// 司机所在城市近 30 天的订单总数
        /// </summary>
        public int GetDriverTotalOrderByMonthCount(string driverId)
        {
            return CityCount(driverId, DateTime.Today.AddDays(-30));
        }

        private int CityCount(string driverId, DateTime since)
        {
            // A driver with no city gives "", and like "%%" then matches every non-null areaName.
            string city = Db.ExecuteScalar<string>("select city from UserBusiness where id=@0", driverId) ?? "";
            return Count("OrderTypes<>3 and areaName like @0 and createTime>=@1", "%" + city + "%", since);
        }

        public int WorkerSnapOrder(string workerId)
        {
            return GeWorkerSnapTotalCount(workerId);
        }

        public int WorkerFinishedOrder(string workerId)
        {
            return Count("businessId=@0 and OrderTypes=3 and" + Finished, workerId);
        }

        /// <summary>
        /// 工人近三个月完成的订单数
        /// </summary>
        public int WorkerFinishedOrderMonth3(string workerId)
        {
            return Count("businessId=@0 and OrderTypes=3 and" + Finished + "and createTime>=@1", workerId, DateTime.Today.AddMonths(-3));
        }

        /// <summary>
        /// 工人近三个月接的订单数
        /// </summary>
        public int WorkerSnapOrderMonth3(string workerId)
        {
            return Count("businessId=@0 and OrderTypes=3 and createTime>=@1", workerId, DateTime.Today.AddMonths(-3));
        }

        /// <summary>
        /// 工人开通会员后完成的订单数
        /// </summary>
        public int WorkerFinishCountAfterBuyVip(string workerId)
        {
            // Uses the latest VIP record; a worker without one gets 0, and completed orders are
            // counted from that time by finishTime.
            var since = Db.ExecuteScalar<DateTime?>("select max(createTime) from WorkerVIPSettingCorrelation where userId=@0", workerId);
            return since == null ? 0 : Count("businessId=@0 and OrderTypes=3 and" + Finished + "and finishTime>=@1", workerId, since.Value);
        }

        public int GetShipperFinishedOrderCount(string shipperId)
        {
            return Count("(shipperId=@0 or yhId=@0) and" + Finished, shipperId);
        }

        public int GetShipperAddOrderCount(string shipperId)
        {
            return Count("(shipperId=@0 or yhId=@0)", shipperId);
        }

        public int GetEnterpirseOrderCount(string enterpriseId)
        {
            return Count("enterpriseId=@0", enterpriseId);
        }

        public int GetEnterpirseOrderCountByUserId(string enterpriseId, string userId)
        {
            return Count("enterpriseId=@0 and (shipperId=@1 or yhId=@1)", enterpriseId, userId);
        }

        /// <summary>
        /// 企业未取消的订单数
        /// </summary>
        public int companyAllAddOrderCount(string enterpriseId)
        {
            return Count("enterpriseId=@0 and cancelStatus=0", enterpriseId);
        }

        public int companyAllFinishedCount(string enterpriseId)
        {
            return Count("enterpriseId=@0 and" + Finished, enterpriseId);
        }

        /// <summary>
        /// 企业已支付订单金额合计
        /// </summary>
        public decimal GetSumAmountByEnterprise(Guid enterpriseId)
        {
            return Db.ExecuteScalar<decimal>("select coalesce(sum(totalAmount),0) from [Order] where enterpriseId=@0 and isPay=1", enterpriseId.ToString());
        }

        /// <summary>
        /// 完成后待审单的订单数
        /// </summary>
        public int GetReviewOrderInfo()
        {
            // Finished orders with reviewStatus 0.
            return Count("reviewStatus=0 and" + Finished);
        }

        /// <summary>
        /// 订单总数
        /// </summary>
        public int GetTempTelOrderCount()
        {
            return Count("1=1");
        }

        private int Count(string where, params object[] args)
        {
            // where is appended as text after "where", with args filling @0, @1 and so on.
            return Db.ExecuteScalar<int>("select count(*) from [Order] where " + where, args);
        }

        /// <summary>
        /// 每日下单数与完成数
        /// </summary>
        public List<dtOrder> GetListByDt(string start, string end)
        {
            // end is inclusive: the upper bound is the next midnight.
            DateTime from = DateTime.Parse(start), to = DateTime.Parse(end).AddDays(1);
            var add = Daily("[Order]", "count(*)", "createTime", from, to);
            // Completions are grouped by finishTime day, so an order placed one day and finished
            // later counts on each day in its own series.
            var finish = Daily("[Order]", "count(*)", "finishTime", from, to, "and" + Finished);
            // Example: add {d1: 5} and finish {d2: 2} give rows (d1, 5, 0) and (d2, 0, 2); days
            // with no data in any series are absent.
            return Days(add, finish).Select(d => new dtOrder { createdate = d, ordercount = (int)Get(add, d), finishordercount = (int)Get(finish, d) }).ToList();
        }

        /// <summary>
        /// 每日会员收入与订单金额
        /// </summary>
        public List<dtPrice> GetAmountListByDt(string start, string end)
        {
            DateTime from = DateTime.Parse(start), to = DateTime.Parse(end).AddDays(1);
            var workerMonth = Daily("WorkerVIPAccountLog", "sum(amount)", "createTime", from, to);
            var workerSnap = Daily("WorkerVIPSnapBuyLog", "sum(amount)", "createTime", from, to);
            var driverMonth = Daily("UserVIPAccountLog", "sum(amount)", "createTime", from, to);
            var driverSnap = Daily("UserVIPSnapBuyLog", "sum(amount)", "createTime", from, to);
            // Order amounts are summed by creation day, completed amounts by finish day.
            var order = Daily("[Order]", "sum(totalAmount)", "createTime", from, to);
            var finish = Daily("[Order]", "sum(totalAmount)", "finishTime", from, to, "and" + Finished);
            return Days(workerMonth, workerSnap, driverMonth, driverSnap, order, finish).Select(d => new dtPrice
            {
                createdate = d,
                workervipmonthamount = Get(workerMonth, d),
                workervipsnapamount = Get(workerSnap, d),
                drivervipmonthamount = Get(driverMonth, d),
                drivervipsnapamount = Get(driverSnap, d),
                orderamount = Get(order, d),
                finishorderamount = Get(finish, d)
            }).ToList();
        }

        /// <summary>
        /// 每日注册（工人、司机、货主）与开通会员数
        /// </summary>
        public List<dtUser> GetUserListByDt(string start, string end)
        {
            DateTime from = DateTime.Parse(start), to = DateTime.Parse(end).AddDays(1);
            var worker = Daily("UserWorker", "count(*)", "createTime", from, to);
            var workerVip = Daily("WorkerVIPAccountLog", "count(*)", "createTime", from, to);
            var driver = Daily("UserBusiness", "count(*)", "createTime", from, to);
            var driverVip = Daily("UserVIPAccountLog", "count(*)", "createTime", from, to);
            var user = Daily("UserShipper", "count(*)", "createTime", from, to);
            return Days(worker, workerVip, driver, driverVip, user).Select(d => new dtUser
            {
                createdate = d,
                workercount = (int)Get(worker, d),
                workervipcount = (int)Get(workerVip, d),
                drivercount = (int)Get(driver, d),
                drivervipcount = (int)Get(driverVip, d),
                usercount = (int)Get(user, d)
            }).ToList();
        }

        /// <summary>
        /// 每日下单数（默认近 30 天）
        /// </summary>
        public Dictionary<string, decimal> GetOrderAvgSerial(string start, string end)
        {
            // Default range is the 29 days before today plus today, 30 days in all.
            DateTime from = string.IsNullOrEmpty(start) ? DateTime.Today.AddDays(-29) : DateTime.Parse(start);
            DateTime to = string.IsNullOrEmpty(end) ? DateTime.Today.AddDays(1) : DateTime.Parse(end).AddDays(1);
            var add = Daily("[Order]", "count(*)", "createTime", from, to);
            return Days(add).ToDictionary(d => d, d => Get(add, d));
        }

        /// <summary>
        /// 每日订单平均响应时间（下单到接单，分钟；默认近 30 天）
        /// </summary>
        public Dictionary<string, decimal> GetOrderAvgResponseTime(string start, string end)
        {
            DateTime from = string.IsNullOrEmpty(start) ? DateTime.Today.AddDays(-29) : DateTime.Parse(start);
            DateTime to = string.IsNullOrEmpty(end) ? DateTime.Today.AddDays(1) : DateTime.Parse(end).AddDays(1);
            // Only orders that were taken count; the average is in whole-minute differences per
            // creation day.
            var avg = Daily("[Order]", "avg(timestampdiff(MINUTE, createTime, snapTime))", "createTime", from, to, "and snapTime is not null");
            // Rounded to one decimal, so an average of 12.46 minutes shows 12.5.
            return Days(avg).ToDictionary(d => d, d => Math.Round(Get(avg, d), 1));
        }

        /// <summary>
        /// 按天（yyyy-MM-dd）汇总 table 的 aggregate
        /// </summary>
        private Dictionary<string, decimal> Daily(string table, string aggregate, string timeColumn, DateTime from, DateTime to, string condition = "")
        {
            // table, aggregate, timeColumn and condition are spliced into the text; only from and
            // to are parameters.
            var dt = FetchTable("select date_format(" + timeColumn + ",'%Y-%m-%d') as d, " + aggregate + " as v from " + table
                + " where " + timeColumn + ">=@0 and " + timeColumn + "<@1 " + condition + " group by date_format(" + timeColumn + ",'%Y-%m-%d')", from, to);
            // A null aggregate, such as a sum with no values, becomes 0.
            return dt.Rows.Cast<DataRow>().ToDictionary(r => (string)r["d"], r => r["v"] == DBNull.Value ? 0 : Convert.ToDecimal(r["v"]));
        }

        /// <summary>
        /// 有数据的日子（yyyy-MM-dd，升序）：起始日无效（最小日期）时也只列有数据的日子
        /// </summary>
        private static IEnumerable<string> Days(params Dictionary<string, decimal>[] series)
        {
            // Ordinal order of yyyy-MM-dd strings equals date order, so the merged keys come out
            // chronological.
            return series.SelectMany(s => s.Keys).Distinct().OrderBy(d => d, StringComparer.Ordinal);
        }

        private static decimal Get(Dictionary<string, decimal> values, string day)
        {
            // Missing days read as 0 rather than throwing.
            return values.TryGetValue(day, out var v) ? v : 0;
        }
        #endregion
    }
}
