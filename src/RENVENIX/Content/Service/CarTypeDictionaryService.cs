/*
 * Manages the vehicle type dictionary. It offers lookups by code, name, id or city, a check for
 * duplicate names, and deletion of a type together with its link rows. It also has helpers that
 * turn lists of names or ids into comma-terminated strings. Those helpers append to their ref
 * parameters and never reset them, so callers pass the starting text and get the matches added to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型字典
    /// </summary>
    public class CarTypeDictionaryService : ServiceBase<CarTypeDictionary>
    {
        public CarTypeDictionary GetModelByCarCode(string code)
        {
            return FirstOrDefault("select * from [CarTypeDictionary] where code=@0", code);
        }

        public CarTypeDictionary GetModelById(Guid id)
        {
            return GetModel(id);
        }

        public CarTypeDictionary GetCarListById(Guid id)
        {
            return GetModel(id);
        }

        public CarTypeDictionary GetCarIdByName(string name)
        {
            return FirstOrDefault("select * from [CarTypeDictionary] where name=@0", name);
        }

        /// <summary>
        /// 启用的车型，按排序号、编码
        /// </summary>
        public List<CarTypeDictionary> GetCarListByStatus()
        {
            return Fetch("select * from [CarTypeDictionary] where status=1 order by sortId, code");
        }

        /// <summary>
        /// 最近保存的车型
        /// </summary>
        public CarTypeDictionary GetModelId()
        {
            return FirstOrDefault("select * from [CarTypeDictionary] order by insertTime desc limit 1");
        }

        public bool IsRepeatTitle(string name)
        {
            // Counts exact name matches, so any existing row with the same name reports a repeat.
            return Db.ExecuteScalar<int>("select count(*) from [CarTypeDictionary] where name=@0", name) > 0;
        }

        /// <summary>
        /// 开通在该城市（Area.id）的同名车型
        /// </summary>
        public CarTypeDictionary GetModelByAreaIdAndName(Guid areaId, string name)
        {
            // Maps Area.id to a city code through Area.cityId, the same join that
            // CarAreaSettingService uses, and returns the type instead of the setting.
            return FirstOrDefault("select t.* from [CarTypeDictionary] t join [CarAreaSetting] s on s.carTypeId=t.id join [Area] a on s.areaId=a.cityId where a.id=@0 and t.name=@1", areaId, name);
        }

        /// <summary>
        /// 删除车型及它的特性、服务项关联
        /// </summary>
        public bool RemoveById(string id)
        {
            // The feature and package links are deleted before the type itself, and they stay
            // deleted even if Remove then returns false.
            Execute("delete from [CarTypeFeature] where carTypeDictionaryId=@0", id);
            Execute("delete from [CarTypePackage] where carTypeDictionaryId=@0", id);
            return Remove(id);
        }

        /// <summary>
        /// 逗号分隔的车型名换成逗号结尾的车型 id 串
        /// </summary>
        public void GetCarTypeIdByName(string names, ref string ids)
        {
            // A null names value is treated as empty, empty pieces are skipped, and names with no
            // matching type are dropped. For example, 'Van,,Truck' with only Van known appends
            // Van's id followed by a comma.
            foreach (var name in (names ?? "").Split(',').Where(n => n != ""))
            {
                var type = GetCarIdByName(name);
                if (type != null)
                {
                    ids += type.id + ",";
                }
            }
        }

        /// <summary>
        /// 列表里各 carTypeId（可逗号分隔多个）去重后，拼出逗号结尾的 id 串和车型名串
        /// </summary>
        public void GetCarTypeNameById(List<CurrentClass> list, ref string ids, ref string names)
        {
            // carTypeId may hold several comma-separated ids. SelectMany flattens them and
            // Distinct drops repeats, so items with '1,2' and '2' look up each type only once.
            foreach (var id in list.SelectMany(c => (c.carTypeId ?? "").Split(',')).Where(a => a != "").Distinct())
            {
                var type = GetModel(id.ToGuid());
                if (type != null)
                {
                    ids += type.id + ",";
                    names += type.name + ",";
                }
            }
        }
    }
}
