using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 保证金与认证费流水；bargainType 0 司机缴纳保证金、1 司机提取、2 工人缴纳、3 工人提取、4 严选认证费、6 入驻认证费、7 退入驻认证费、8 工人入驻认证费；status 0 成功、1 失败
    /// </summary>
    public class BargainLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string bargainNo { get; set; }
        public string orderNo { get; set; }
        public int bargainType { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public string remark { get; set; }
        public DateTime insertTime { get; set; }
    }
}
