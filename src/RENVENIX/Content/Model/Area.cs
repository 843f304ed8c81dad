/*
 * Describes a city that has been opened for service; other tables find it by cityId, not by id.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 开通城市；cityId 为 City 的编码，各城市设置表的 areaId 存的就是它
    /// </summary>
    public class Area
    {
        public Guid id { get; set; }
        /// <summary>
        /// cityId is a long here, while AreaSettings.areaId and CarAreaSetting.areaId hold it as a
        /// string, so lookups must convert between them.
        /// </summary>
        public long cityId { get; set; }
        public string name { get; set; }
        public int status { get; set; }
        /// <summary>
        /// 统一计价城市
        /// </summary>
        public string unifyCity { get; set; }
        /// <summary>
        /// Each isOpen field is an int switch for one service line in this city.
        /// </summary>
        public int isOpenDriverQuality { get; set; }
        public int isOpenMoveHouse { get; set; }
        public int isOpenWorker { get; set; }
        public int isOpenFreight { get; set; }
        public int isOpenSpecialCar { get; set; }
    }
}
