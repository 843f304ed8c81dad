/*
 * Turns the search keys of the car cost detail list into SQL conditions: name matches a substring
 * of driver name, phone or plate, and createTime keeps rows whose car record was entered on or
 * after that day.
 */
using System;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class V_C_CarCostsDetailInfoService : ServiceBase<V_C_CarCostsDetailInfo>
    {
        /// <summary>
        /// name 姓名、电话或车牌；createTime 录入自该日起
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "name":
                    // The single parameter @0 is reused in all three likes, so a value of 12
                    // matches a row where any of the three contains 12.
                    sql.Append("and (driverName like @0 or tel like @0 or plateNo like @0)", "%" + value + "%");
                    return true;
                case "createTime":
                    // The value is cut to midnight so the whole first day counts; DateTime.Parse
                    // throws FormatException on unreadable text.
                    sql.Append("and C_CarInfo_createTime>=@0", DateTime.Parse(value).Date);
                    return true;
            }
            return false;
        }
    }
}
