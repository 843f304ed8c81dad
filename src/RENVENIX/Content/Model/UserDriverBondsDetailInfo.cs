/*
 * Result row for each driver: name, phone and city, two finished-order counts and a total amount.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机奖励统计行（存储过程结果）
    /// </summary>
    public class UserDriverBondsDetailInfo
    {
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public int finishedTotalOrderCount { get; set; }
        public int finishedStartOrderCount { get; set; }
        public decimal totalAmount { get; set; }
    }
}
