/*
 * Queries the City region table, which forms a tree: pid points to the parent region and level
 * marks the tier. Regions can be read by id, by name, by parent or by level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 行政区划
    /// </summary>
    public class CityService : ServiceBase<City>
    {
        public City GetModel(long id)
        {
            // Matches the numeric id column directly with a query rather than using the base
            // GetModel.
            return FirstOrDefault("select * from [City] where id=@0", id);
        }

        public City GetCityByCityName(string name)
        {
            return FirstOrDefault("select * from [City] where name=@0", name);
        }

        /// <summary>
        /// 城市所在的省
        /// </summary>
        public City GetProvinceByCityName(string name)
        {
            // A self-join that returns the row whose id equals the named city's pid, which is its
            // parent; if several cities share the name, the first parent found is returned.
            return FirstOrDefault("select p.* from [City] p join [City] c on c.pid=p.id where c.name=@0", name);
        }

        /// <summary>
        /// 省下面的市
        /// </summary>
        public List<City> GetListByPronce(long provinceId)
        {
            // Children are sorted by id so the order is stable between calls.
            return Fetch("select * from [City] where pid=@0 order by id", provinceId);
        }

        /// <summary>
        /// 某一级的全部区划：1 省，2 市
        /// </summary>
        public List<City> GetListByLevel(int level)
        {
            // Sorted by id so the order is stable between calls.
            return Fetch("select * from [City] where level=@0 order by id", level);
        }

        public List<City> getNameList(string name)
        {
            // Unlike GetCityByCityName, this returns every region with the name, not just the
            // first one.
            return Fetch("select * from [City] where name=@0", name);
        }
    }
}
