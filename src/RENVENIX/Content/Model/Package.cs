/*
 * A service item with its name, the cities that offer it, two descriptions, a price, a sort order,
 * group labels and descriptions, a unit name, control, move-home, estimate-display and
 * target-people codes, and three images. It has no logic, so parsing areas and checking the codes
 * happen outside this class.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 服务项（套餐）
    /// </summary>
    public class Package
    {
        public Guid id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 开通城市名，逗号分隔
        /// </summary>
        public string areas { get; set; }
        public string desc2b { get; set; }
        public string desc2c { get; set; }
        /// <summary>
        /// price is a decimal on the item, while OrderPackage holds the count chosen for an order.
        /// </summary>
        public decimal price { get; set; }
        public int sortid { get; set; }
        public string groupName { get; set; }
        public string groupName2 { get; set; }
        public string groupDesc1 { get; set; }
        public string groupDesc2 { get; set; }
        public string groupNameDesc { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// 1 搬运勾选，2 货运勾选
        /// </summary>
        public int ControlType { get; set; }
        /// <summary>
        /// moveHomeType is an int, the same type as Order.MoveHomeType.
        /// </summary>
        public int moveHomeType { get; set; }
        /// <summary>
        /// OrderEstimateShow and TargetPeople are ints with no codes defined in this class.
        /// </summary>
        public int OrderEstimateShow { get; set; }
        public int TargetPeople { get; set; }
        public string ImgGroup1 { get; set; }
        public string ImgGroup2 { get; set; }
        public string ImgPackage { get; set; }
    }
}
