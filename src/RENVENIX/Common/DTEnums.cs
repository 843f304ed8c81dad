namespace RENVENIX.Common
{
    public class DTEnums
    {
        /// <summary>
        /// 操作类型：页面权限与管理日志使用其名称
        /// </summary>
        public enum ActionEnum
        {
            View, Show, Add, Edit, Update, Delete, Look, Login, Exist, Export, ExportEntity, apply_export,
            Verify, Hidden, Restrict, Favorites, CancelService, GetMP3, Glltz, PerCar, SFCar, shunfengcheOderRole,
            修改, 投诉客服, 营销专员
        }

        /// <summary>
        /// 启用状态（Area.status 等：1 启用）
        /// </summary>
        public enum StatusEnum
        {
            Ok = 1
        }

        /// <summary>
        /// 登录令牌类型（LoginToken.type：1 货主、2 司机、3 工人、4 合伙人、5 代言人）
        /// </summary>
        public enum LoginType
        {
            partner = 4
        }

        /// <summary>
        /// 流水类型（AccountLog.type：1 线上收入、2 线下收入、9 系统扣款、11 系统退款…）
        /// </summary>
        public enum BalanceTypeEnum
        {
            Minus = 9
        }

        /// <summary>
        /// 后台消息类型（Message.messageType）：与 RENVENIX.Content.Model.DTEnums 同号
        /// </summary>
        public enum MessageTypeEnum
        {
            Public = 1
        }

        /// <summary>
        /// 后台消息接收端（Message.getType）
        /// </summary>
        public enum MessageGetTypeEnum
        {
            C = 1, B = 2, ALLClient = 3, W = 4
        }

        /// <summary>
        /// 后台消息发送方式（Message.sendType）
        /// </summary>
        public enum MessageSendTypeEnum
        {
            APP = 1, Sms = 2, APPandSMS = 3
        }
    }
}
