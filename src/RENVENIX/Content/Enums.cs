/*
 * Status and type codes for orders and users, stored as numbers. Order statuses are grouped by
 * their leading digit: 1 for moving, 2 for freight and 3 for worker orders. Sub-steps take numbers
 * between their main steps. StatusBook_BanJia and workStatus repeat OrderStatus values under other
 * names, so comparing across these enums needs int casts.
 */
namespace RENVENIX.Content
{
    /// <summary>
    /// Uses the same numbers as DTEnum.SexType.
    /// </summary>
    public enum Sex
    {
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// 下单方式
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// Matches the DTEnum.BookType numbering: 1 immediate, 2 reservation.
        /// </summary>
        Immediate = 1,
        Reservation = 2
    }

    /// <summary>
    /// 取消方：0 未取消
    /// </summary>
    public enum CancelStatus
    {
        /// <summary>
        /// StatusCancelEnum uses the same numbers, 1 to 3, but names 2 as worker.
        /// </summary>
        SHIPPER = 1,
        DRIVER = 2,
        SYSTEM = 3
    }

    /// <summary>
    /// 订单状态：搬家 1xxxx，货运 2xxxx，工人 3xxxx
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// The only order status below 10000. It equals StatusBook_BanJia.OrderAdvancePayment.
        /// </summary>
        WaitPay = 9999,
        WaitGrabOrder = 10000,
        HadGrabOrder = 10100,
        DriverCommunicated = 10200,
        DriverStartOut = 10300,
        DriverArriveAddress = 10400,
        ConfirmCarry = 10500,
        /// <summary>
        /// 10501 to 10503 fall between ConfirmCarry 10500 and StartLoad 10600.
        /// </summary>
        DriverOpenclose = 10501,
        UserConfirmService = 10502,
        UserRefuseService = 10503,
        StartLoad = 10600,
        FinishLoad = 10700,
        DriverArriveStop = 10750,
        DriverBigStuff = 10760,
        StartUndertake = 10800,
        FinishUndertake = 10900,
        /// <summary>
        /// Pay 10901 and modulePay 10902 sit between FinishUndertake 10900 and Paid 11000.
        /// </summary>
        Pay = 10901,
        modulePay = 10902,
        Paid = 11000,
        OrderSetover = 11100,
        /// <summary>
        /// Only a few freight codes appear here. StatusDelayBook holds the fuller 2xxxx list, whose
        /// DelayOrderA equals SCALEHADGRABORDER at 20100.
        /// </summary>
        SCALEWAITGRABEDORDER = 20000,
        SCALEHADGRABORDER = 20100,
        /// <summary>
        /// timeEnsure 20350 has no matching member in StatusDelayBook.
        /// </summary>
        timeEnsure = 20350,
        /// <summary>
        /// The worker group starts at 30100 with no 30000 value, matching workStatus.workRob.
        /// </summary>
        Wworkergrabcomplete = 30100,
        Wcommunicatecomplete = 30200,
        Wgotoonsite = 30300,
        Warrivalonthespot = 30400,
        Wcheckgoodsareg = 30500,
        WUserconfirm = 30501,
        WUserrefuse = 30502,
        Wstartservice = 30550,
        Wendwork = 30600,
        Wpay = 30601,
        Wpaid = 30700,
        Wordersetover = 30800
    }

    /// <summary>
    /// 用户认证状态
    /// </summary>
    public enum UserEnum
    {
        NOTPASS = 0,
        PASS = 1
    }

    /// <summary>
    /// 资料审核状态：0 未提交
    /// </summary>
    public enum StatusEnum
    {
        /// <summary>
        /// Under review is 3, after passed and rejected, so the numbers do not follow the review
        /// sequence.
        /// </summary>
        BaseInfoPass = 1,
        BaseInfoNotPass = 2,
        BaseInfoAudit = 3
    }

    /// <summary>
    /// 支付方式（1 微信、2 支付宝、3 车队、4 企业、7 余额之外的）
    /// </summary>
    public enum PayOrderTypeEnum
    {
        /// <summary>
        /// Only 5 and 6 are named here. Other payment codes are used as plain numbers.
        /// </summary>
        Baidu = 5,
        ALIPAYLITEAPPORDER = 6
    }

    /// <summary>
    /// 取消方（order.cancelStatus）
    /// </summary>
    public enum StatusCancelEnum
    {
        shipper = 1,
        worker = 2,
        system = 3
    }

    /// <summary>
    /// 搬家订单状态（与 OrderStatus 的 1xxxx 值相同）
    /// </summary>
    public enum StatusBook_BanJia
    {
        /// <summary>
        /// Each member equals the OrderStatus value for the same step; for example, OrderTaked and
        /// HadGrabOrder are both 10100.
        /// </summary>
        OrderAdvancePayment = 9999,
        SendOrder = 10000,
        OrderTaked = 10100,
        OrderStartTalk = 10200,
        OrderYdArrive = 10300,
        OrderStartWork = 10400,
        OrderSurecheck = 10500,
        OrderChecked = 10501,
        OrderUserSure = 10502,
        OrderUserCancel = 10503,
        OrderBeginLoad = 10600,
        OrderLoadEnd = 10700,
        OrderYdPointAri = 10750,
        OrderCheckBigthing = 10760,
        OrderUnloadStart = 10800,
        OrderEndWorker = 10900,
        OrderPay = 10901,
        OrderPrePay = 10902,
        OrderStartPay = 11000,
        OrderFinish = 11100
    }

    /// <summary>
    /// 货运（小单价）订单状态：2xxxx；0 为待付订金
    /// </summary>
    public enum StatusDelayBook
    {
        /// <summary>
        /// 0 marks the deposit stage and lies outside the 2xxxx range.
        /// </summary>
        DelayOrderDeposit = 0,
        DelayOrderA = 20100,
        DelayOrderB = 20200,
        DelayOrderC = 20300,
        DelayOrderD = 20400,
        DelayOrderDB = 20500,
        DelayOrderE = 20600,
        DelayOrderEB = 20601,
        DelayOrderF = 20700,
        DelayOrderFG = 20800
    }

    /// <summary>
    /// 工人订单状态（与 OrderStatus 的 3xxxx 值相同）
    /// </summary>
    public enum workStatus
    {
        workRob = 30100,
        workChatFinish = 30200,
        workHasGone = 30300,
        workArriveOnSite = 30400,
        workCheckingGoods = 30500,
        workUserSure = 30501,
        workUserRefuse = 30502,
        workStartService = 30550,
        workFinishService = 30600,
        workAwaitPayment = 30601,
        workPaymentCompleted = 30700,
        workOrderCompleted = 30800
    }
}
