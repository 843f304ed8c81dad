/*
 * Looks up opened cities by city code or name and turns lists of names or codes into
 * comma-terminated strings; several lookup methods are plain aliases of GetAreaByName. It
 * overrides the base Where hook so the name key becomes a contains match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 开通城市；其他表里的 areaId 都是 Area.cityId
    /// </summary>
    public class AreaService : ServiceBase<Area>
    {
        public Area GetAreaByCityId(string cityId)
        {
            return FirstOrDefault("select * from [Area] where cityId=@0", cityId);
        }

        /// <summary>
        /// Same query as GetAreaByCityId, taking the code as an int.
        /// </summary>
        public Area getModelByCityId(int cityId)
        {
            return FirstOrDefault("select * from [Area] where cityId=@0", cityId);
        }

        public Area GetAreaByName(string name)
        {
            return FirstOrDefault("select * from [Area] where name=@0", name);
        }

        public Area GetArea(string name)
        {
            return GetAreaByName(name);
        }

        public Area GetIdByName(string name)
        {
            return GetAreaByName(name);
        }

        public Area GetCityIdByName(string name)
        {
            return GetAreaByName(name);
        }

        public bool IsRepeatTitle(string name)
        {
            return Db.ExecuteScalar<int>("select count(*) from [Area] where name=@0", name) > 0;
        }

        /// <summary>
        /// 启用的城市，按城市编码排序
        /// </summary>
        public List<Area> GetAreaListByStatus()
        {
            return Fetch("select * from [Area] where status=1 order by cityId");
        }

        /// <summary>
        /// 启用的城市，不含“全国”（编码 1）
        /// </summary>
        public List<Area> GetAreaListByStatusBarringAllCountry()
        {
            return Fetch("select * from [Area] where status=1 and cityId<>1 order by cityId");
        }

        /// <summary>
        /// 逗号分隔的城市名换成逗号结尾的城市编码串；没有开通的名字跳过
        /// </summary>
        public void GetAreaIdByName(string names, ref string ids)
        {
            // A null names string adds nothing, and empty pieces from doubled or trailing commas
            // are skipped; with "A,,B" and both open, ids gains "codeA,codeB,". ids is appended
            // to, never reset.
            foreach (var name in (names ?? "").Split(',').Where(n => n != ""))
            {
                var area = GetAreaByName(name);
                if (area != null)
                {
                    ids += area.cityId + ",";
                }
            }
        }

        /// <summary>
        /// 列表里各 areaId（城市编码，可逗号分隔多个）去重后，拼出逗号结尾的编码串和城市名串
        /// </summary>
        public void GetAreaNamesByIds(List<CurrentClass> list, ref string ids, ref string names)
        {
            // Codes from all items are split, empties dropped and duplicates removed before
            // lookup, so areaId values "1,2" and "2," lead to two lookups, for 1 and 2; unknown
            // codes are skipped.
            foreach (var areaId in list.SelectMany(c => (c.areaId ?? "").Split(',')).Where(a => a != "").Distinct())
            {
                var area = GetAreaByCityId(areaId);
                if (area != null)
                {
                    ids += area.cityId + ",";
                    // ids and names grow together, so their entries stay in the same order.
                    names += area.name + ",";
                }
            }
        }

        /// <summary>
        /// 城市列表按名称模糊查找
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // Only the name key is handled here; false is returned for every other key.
            if (key != "name")
            {
                return false;
            }
            // The value is wrapped in % for a contains match.
            sql.Append("and name like @0", "%" + value + "%");
            return true;
        }
    }
}
