namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 每月注册数（monthDate 为 yyyy-MM）
    /// </summary>
    public class EveryMonthRegister
    {
        public string monthDate { get; set; }
        public int registerCount { get; set; }
    }
}
