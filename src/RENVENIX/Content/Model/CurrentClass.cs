/*
 * Carries the area, car type and worker type ids of one setting as strings for name lookups.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 一条设置所属的区域与车型/工种（查名称用，不是表）
    /// </summary>
    public class CurrentClass
    {
        public string areaId { get; set; }
        public string carTypeId { get; set; }
        public string WorkerTypeId { get; set; }
    }
}
