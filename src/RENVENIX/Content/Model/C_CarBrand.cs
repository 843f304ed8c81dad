/*
 * One brand-and-model entry of the vehicle archive, with a Chinese name and a nickName.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车辆档案的品牌型号
    /// </summary>
    public class C_CarBrand
    {
        public Guid id { get; set; }
        public string chineseName { get; set; }
        public string nickName { get; set; }
    }
}
