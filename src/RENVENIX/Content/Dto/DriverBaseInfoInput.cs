/*
 * Holds the profile a driver submits for review: name, sex, ID number, city and area, vehicle type
 * and plate, driving licence number, and five image fields. Sex and CarType are enums, so their
 * values are limited to the numbers DTEnum defines.
 */
using System;

namespace RENVENIX.Content.Dto
{
    /// <summary>
    /// 司机提交的基本资料；CarType、Sex 取 DTEnum.CarType、DTEnum.SexType
    /// </summary>
    public class DriverBaseInfoInput
    {
        public string RealName { get; set; }
        public RENVENIX.Common.DTEnum.SexType Sex { get; set; }
        public string IdCard { get; set; }
        public string City { get; set; }
        public string AreaName { get; set; }
        public RENVENIX.Common.DTEnum.CarType CarType { get; set; }
        public string CarNo { get; set; }
        public string DriveNo { get; set; }
        public string ImgIdCard1 { get; set; }
        public string ImgDrive { get; set; }
        public string ImgTravel { get; set; }
        public string ImgCar { get; set; }
        public string ImgCarSafe { get; set; }
    }
}
