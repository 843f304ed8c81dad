namespace RENVENIX.Common
{
    /// <summary>
    /// ajax 返回结果：status 1 成功、0 失败
    /// </summary>
    public class JsonResult
    {
        public int status { get; set; } = 1;
        public string msg { get; set; }
        public object data { get; set; }
    }
}
