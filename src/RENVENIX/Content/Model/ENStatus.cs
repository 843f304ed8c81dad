namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 启用状态（如 Area.status）
    /// </summary>
    public enum ENStatus
    {
        Available = 1
    }
}
