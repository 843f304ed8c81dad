/*
 * Lists, filters, deletes and saves vehicle price configurations. Save sends CityCarPrice objects
 * to CityCarPriceService instead of this table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sql = NPoco.Sql;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用车价格配置
    /// </summary>
    public class CarTypePricetblService : ServiceBase<CarTypePricetbl>
    {
        /// <summary>
        /// keywords 查规格名或城市，carcode 按车型编码；新的在前
        /// </summary>
        public Page<CarTypePricetbl> Page(int pageIndex, int pageSize, Dictionary<string, string> where)
        {
            // Calls the base Page with a newest-first order on CreateTime.
            return Page(pageIndex, pageSize, where, "order by CreateTime desc");
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            if (key != "keywords")
            {
                return false;
            }
            // One parameter is used for both Sku and City, so a keyword found in either column
            // matches.
            sql.Append("and (Sku like @0 or City like @0)", "%" + value + "%");
            return true;
        }

        public bool Delete(string id)
        {
            return Remove(id);
        }

        /// <summary>
        /// 搬家用车价格编辑页也经这里保存城市价格（CityCarPrice）
        /// </summary>
        public override object Save(object model)
        {
            // Checks the runtime type: a CityCarPrice goes to its own service and table, and any
            // other object goes to the base Save for this table.
            return model is CityCarPrice ? new CityCarPriceService().Save(model) : base.Save(model);
        }
    }
}
