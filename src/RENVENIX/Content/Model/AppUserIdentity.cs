namespace RENVENIX.Content.Model
{
    /// <summary>
    /// App 登录身份（LoginToken.type）
    /// </summary>
    public enum AppUserIdentity
    {
        货主 = 1,
        司机 = 2,
        工人 = 3,
        代言人 = 5
    }
}
