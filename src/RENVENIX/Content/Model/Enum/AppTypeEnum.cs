namespace RENVENIX.Content.Model.Enum
{
    /// <summary>
    /// 登录令牌的应用类型（与 AppUserIdentity 共用 LoginToken.type）
    /// </summary>
    public enum AppTypeEnum
    {
        /// <summary>
        /// 邀请人 H5 页
        /// </summary>
        wapInviter = 4
    }
}
