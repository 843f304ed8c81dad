/*
 * Reads and maintains per-city vehicle push settings, with the city code stored in areaId.
 * GetPushByAreaId attaches each setting's vehicle type from an in-memory dictionary of all types.
 * Page orders results by city and then by insertion time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市车型推送设置
    /// </summary>
    public class CarPushAreaSettingService : ServiceBase<CarPushAreaSetting>
    {
        /// <summary>
        /// 城市（编码）的推送设置，带车型资料
        /// </summary>
        public List<CarPushAreaSetting> GetPushByAreaId(string areaId)
        {
            var list = Fetch("select * from [CarPushAreaSetting] where areaId=@0", areaId);
            // Loads every vehicle type once and indexes it by id, so each setting is resolved
            // without a query per row; ToDictionary throws if two types share an id.
            var types = Db.Fetch<CarTypeDictionary>("select * from [CarTypeDictionary]").ToDictionary(t => t.id);
            // A setting whose type is missing gets an empty CarTypeDictionary rather than null, so
            // callers can read carTypeData without checking for null.
            list.ForEach(s => s.carTypeData = types.TryGetValue(s.carTypeId, out var t) ? t : new CarTypeDictionary());
            return list;
        }

        public CarPushAreaSetting GetModelByCarIdAndCity(Guid carTypeId, string city)
        {
            return FirstOrDefault("select * from [CarPushAreaSetting] where carTypeId=@0 and areaId=@1", carTypeId, city);
        }

        public int RemoveByAreaId(string areaId)
        {
            // Returns how many settings were deleted, which is 0 when the city had none.
            return Execute("delete from [CarPushAreaSetting] where areaId=@0", areaId);
        }

        /// <summary>
        /// 按城市排在一起
        /// </summary>
        public Page<CarPushAreaSetting> Page(int pageIndex, int pageSize, Dictionary<string, string> where)
        {
            return Page(pageIndex, pageSize, where, "order by areaId, insertTime");
        }
    }
}
