/*
 * Manages service items whose areas column is a comma-separated city list. City matching wraps the
 * list in commas and searches for ',city,', so a city matches only as a whole entry. Items are
 * listed by sortid descending, per city and per driver car type. Removing an item also removes its
 * car-type links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 服务项；areas 为开通城市名，逗号分隔
    /// </summary>
    public class PackageService : ServiceBase<Package>
    {
        /// <summary>
        /// 全部服务项，排序号大的在前
        /// </summary>
        public new List<Package> GetList()
        {
            // new hides the base GetList, so this version runs only when called through a
            // PackageService reference.
            return Fetch("select * from [Package] order by sortid desc");
        }

        public Package GetPackage(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 开通在该城市的服务项；controlType 大于 0 时只取该控件类型的
        /// </summary>
        public List<Package> GetCityPackage(string city, int controlType = 0)
        {
            // E.g. areas 'A,B' becomes ',A,B,' and matches city 'B' but not part of a name.
            // controlType 0 makes @1=0 true, which turns that filter off.
            return Fetch("select * from [Package] where concat(',', areas, ',') like @0 and (@1=0 or ControlType=@1) order by sortid desc", "%," + city + ",%", controlType);
        }

        /// <summary>
        /// 司机的车型关联的服务项
        /// </summary>
        public List<Package> GetDriverPackage(string userId)
        {
            // Joins the user's carType to a CarTypeDictionary code, then that row's CarTypePackage
            // links to the packages.
            return Fetch("select p.* from [Package] p join [CarTypePackage] cp on cp.packageId=p.id join [CarTypeDictionary] t on t.id=cp.carTypeDictionaryId join [UserBusiness] u on u.carType=t.code where u.id=@0 order by p.sortid desc", userId);
        }

        /// <summary>
        /// 同名服务项是否已开通在 areas 里的任一城市
        /// </summary>
        public bool IsRepeatTitleInSameArea(string name, string areas)
        {
            // Empty entries are dropped, so an empty areas value never counts as a shared city.
            var cities = (areas ?? "").Split(',').Where(a => a != "").ToList();
            return Fetch("select * from [Package] where name=@0", name.Trim())
                .Any(p => (p.areas ?? "").Split(',').Intersect(cities).Any());
        }

        /// <summary>
        /// city 按开通城市，title 按名称模糊查找
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "city":
                    sql.Append("and concat(',', areas, ',') like @0", "%," + value + ",%");
                    return true;
                case "title":
                    sql.Append("and name like @0", "%" + value + "%");
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 删除服务项及它与车型的关联
        /// </summary>
        public override bool Remove(string id)
        {
            // The links are deleted before the package, so no CarTypePackage row is left pointing
            // at a removed package.
            Execute("delete from [CarTypePackage] where packageId=@0", id);
            return base.Remove(id);
        }
    }
}
