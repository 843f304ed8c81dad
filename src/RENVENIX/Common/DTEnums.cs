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
    }
}
