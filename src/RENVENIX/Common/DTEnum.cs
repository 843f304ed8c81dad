namespace RENVENIX.Common
{
    /// <summary>
    /// 业务枚举（页面以 using static 引入）
    /// </summary>
    public class DTEnum
    {
        /// <summary>
        /// 消息类型（Message.messageType；1 为后台公告，见 DTEnums.MessageTypeEnum.Public）
        /// </summary>
        public enum MessageType
        {
            Private = 2, System = 3, Account = 4, Bank = 5, Minus = 6, Driver = 7, Msg = 8, CarPastePop = 9,
            通知消息 = 10, 冻结和解冻消息 = 11, 您的账户被解绑 = 12, 系统退款通知 = 13, 系统扣款通知 = 14, 验证提醒 = 15
        }

        /// <summary>
        /// 消息接收方（Message.getType：1 C端、2 司机端、4 工人端，其余为各业务的单独通知）
        /// </summary>
        public enum MsgGetType
        {
            Customer = 1, Driver = 2, 司机 = 2, 工人通知 = 4, BackStage = 5, Manage = 6, USER = 7, CarPasteMessage = 8, 个人消息 = 9, 推送 = 10
        }

        /// <summary>
        /// 消息发送方式（Message.sendType：1 APP，其余为各业务的发送渠道）
        /// </summary>
        public enum MsgSendType
        {
            Default = 0, APP = 1, GeTui = 4, HTML = 5, System = 6, system = 7, PersonnelApprove = 8,
            公告 = 9, 单发 = 10, 单工人 = 11, 手动发送 = 12, 指定用户 = 13
        }

        /// <summary>
        /// 订单地址类型
        /// </summary>
        public enum OrderAddressType
        {
            LoadAddress = 1, 出发地点 = 1, UnloadAddress = 2, 目的地点 = 2
        }

        /// <summary>
        /// 车型（carTypeId / carType 的编号：1 面包车、2 金杯、3 厢货）
        /// </summary>
        public enum CarType
        {
            JB = 1, JM = 2, XH = 3, SUV = 4
        }

        public enum SexType
        {
            Male = 1, Female = 2
        }

        /// <summary>
        /// 下单方式：与 RENVENIX.Content.OrderType 同号（1 即时、2 预约）
        /// </summary>
        public enum BookType
        {
            即时 = 1, Book = 1, ManyBook = 2
        }

        /// <summary>
        /// 交易类型（BargainLog.bargainType：0 司机缴保证金 … 6 入驻认证费、7 退入驻认证费、8 工人入驻认证费）
        /// </summary>
        public enum BargainType
        {
            RefundSettlementfee = 7
        }

        /// <summary>
        /// 订单统计口径
        /// </summary>
        public enum OrderState
        {
            已完成 = 1, 取消 = 2
        }

        /// <summary>
        /// 工人端冻结、解冻消息的订单类型（Message.orderTypes）：与 RENVENIX.Content.OrderType 同号（2 预约）
        /// </summary>
        public enum OrderType
        {
            货物预约 = 2
        }

        /// <summary>
        /// 用户类型（注册统计）
        /// </summary>
        public enum UserType
        {
            Shipper = 1, Business = 2
        }

        /// <summary>
        /// 终端来源（TerminalType）
        /// </summary>
        public enum DataSource
        {
            Android = 2, IOS = 3
        }
    }
}
