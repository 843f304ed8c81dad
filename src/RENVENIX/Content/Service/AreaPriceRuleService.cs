/*
 * Reads and saves price rules per city and car type, treating the pair cityId and carTypeId as the
 * key of a rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市车型计价规则
    /// </summary>
    public class AreaPriceRuleService : ServiceBase<AreaPriceRule>
    {
        public List<AreaPriceRule> GetListByCity(long cityId)
        {
            return Fetch("select * from [AreaPriceRule] where cityId=@0 order by carTypeId", cityId);
        }

        /// <summary>
        /// 保存一组规则：同城同车型已有的就地更新
        /// </summary>
        public void SaveAreaPriceRuleList(List<AreaPriceRule> list)
        {
            foreach (var item in list)
            {
                var old = FirstOrDefault("select * from [AreaPriceRule] where cityId=@0 and carTypeId=@1", item.cityId, item.carTypeId);
                // The id of an existing rule for the same pair is copied onto the item, otherwise
                // a new Guid, before Save.
                item.id = old?.id ?? Guid.NewGuid();
                Save(item);
            }
        }
    }
}
