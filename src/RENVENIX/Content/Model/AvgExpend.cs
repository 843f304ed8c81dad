namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 每月客单价（monthDate 为 yyyy-MM）
    /// </summary>
    public class AvgExpend
    {
        public string monthDate { get; set; }
        public decimal avgAmount { get; set; }
    }
}
