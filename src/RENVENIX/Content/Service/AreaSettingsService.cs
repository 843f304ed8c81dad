/*
 * Keeps each city's car-type and worker-type settings in one AreaSettings table, where
 * areaSettingsCarTypeId holds either kind of type id. Reads join rows in memory with the matching
 * dictionary table; saves match on city and type id to reuse row ids; copying clones a city and
 * all its settings under a new code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市的车型、工种设置（一城一类型一行）
    /// </summary>
    public class AreaSettingsService : ServiceBase<AreaSettings>
    {
        /// <summary>
        /// 城市的车型设置，带车型资料，按排序号
        /// </summary>
        public List<AreaSettings> GetAreaSettingsInfo(string cityId)
        {
            // All type rows are loaded once into a dictionary by id; settings whose type id is
            // absent are dropped, so the lookup on the next lines never misses.
            var types = Db.Fetch<CarTypeDictionary>("select * from [CarTypeDictionary]").ToDictionary(t => t.id);
            var list = Fetch("select * from [AreaSettings] where areaId=@0 order by sortId", cityId).Where(s => types.ContainsKey(s.areaSettingsCarTypeId)).ToList();
            list.ForEach(s => s.carTypeData = types[s.areaSettingsCarTypeId]);
            return list;
        }

        /// <summary>
        /// 城市的工种设置，带工种资料，按排序号
        /// </summary>
        public List<AreaSettings> GetAreaWorkerSettingsInfo(string cityId)
        {
            var types = Db.Fetch<WorkerTypeDictionary>("select * from [WorkerTypeDictionary]").ToDictionary(t => t.id);
            var list = Fetch("select * from [AreaSettings] where areaId=@0 order by sortId", cityId).Where(s => types.ContainsKey(s.areaSettingsCarTypeId)).ToList();
            list.ForEach(s => s.workerTypeData = types[s.areaSettingsCarTypeId]);
            return list;
        }

        /// <summary>
        /// 保存城市的车型设置：同城同车型已有的行就地更新
        /// </summary>
        public void SaveAreaSettings(List<AreaSettings> list)
        {
            foreach (var item in list)
            {
                var old = FirstOrDefault("select * from [AreaSettings] where areaId=@0 and areaSettingsCarTypeId=@1", item.areaId, item.areaSettingsCarTypeId);
                // An existing row's id is reused, otherwise a new Guid; cityId is parsed from the
                // string areaId, so "12" gives 12 and non-numeric text makes Convert.ToInt64
                // throw.
                item.id = old?.id ?? Guid.NewGuid();
                item.cityId = Convert.ToInt64(item.areaId);
                Save(item);
            }
        }

        /// <summary>
        /// 保存城市的工种设置，规则同车型
        /// </summary>
        public void SaveWorkerAreaSettings(List<AreaSettings> list)
        {
            // Worker settings use the same table and the same match, so the car-type save serves
            // for them.
            SaveAreaSettings(list);
        }

        /// <summary>
        /// 启用（1）或禁用（0）城市里的一个车型
        /// </summary>
        public int UpdateCarStatusByCarId(int status, string carTypeId, string cityId)
        {
            // Returns the number of rows changed; 0 means the city has no row for that type.
            return Execute("update [AreaSettings] set status=@0 where areaSettingsCarTypeId=@1 and areaId=@2", status, carTypeId, cityId);
        }

        /// <summary>
        /// 启用（1）或禁用（0）城市里的一个工种
        /// </summary>
        public int UpdateWorkerrStatusByWorkerId(int status, string workerTypeId, string cityId)
        {
            return UpdateCarStatusByCarId(status, workerTypeId, cityId);
        }

        /// <summary>
        /// 删除城市的全部车型、工种设置
        /// </summary>
        public int DeleteAreaSetttingsByAreaId(string cityId)
        {
            return Execute("delete from [AreaSettings] where areaId=@0", cityId);
        }

        /// <summary>
        /// 照 area 开通一个新城市：复制它的开通开关和全部车型、工种设置
        /// </summary>
        public void CopyAreaSetttingsByAreaId(Area area, string cityName, string cityId)
        {
            var areaService = new AreaService();
            // The new Area copies the template's status and service switches but takes the given
            // name and code.
            areaService.Save(new Area
            {
                cityId = Convert.ToInt64(cityId),
                name = cityName,
                status = area.status,
                unifyCity = area.unifyCity,
                isOpenDriverQuality = area.isOpenDriverQuality,
                isOpenMoveHouse = area.isOpenMoveHouse,
                isOpenWorker = area.isOpenWorker,
                isOpenFreight = area.isOpenFreight,
                isOpenSpecialCar = area.isOpenSpecialCar
            });
            // Template rows are found by the template's cityId as text, since areaId is stored as
            // a string.
            foreach (var item in Fetch("select * from [AreaSettings] where areaId=@0", area.cityId.ToString()))
            {
                // Each copy gets a fresh id, the new city's codes and a new insert time before
                // Insert, leaving the template rows untouched.
                item.id = Guid.NewGuid();
                item.areaId = cityId;
                item.cityId = Convert.ToInt64(cityId);
                item.insertTime = DateTime.Now;
                Insert(item);
            }
        }
    }
}
