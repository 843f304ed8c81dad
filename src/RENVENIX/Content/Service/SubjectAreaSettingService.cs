/*
 * Handles SubjectAreaSetting rows keyed by city code and car type. It counts them, gets the first
 * one, deletes all of them for a pair, and inserts new ones with a fresh Guid.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市车型的考题
    /// </summary>
    public class SubjectAreaSettingService : ServiceBase<SubjectAreaSetting>
    {
        public int GetCountByAreaIdAndCarTypeId(string areaId, Guid carTypeId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [SubjectAreaSetting] where areaId=@0 and carTypeId=@1", areaId, carTypeId);
        }

        public SubjectAreaSetting GetModelByAreaId(string areaId, Guid carTypeId)
        {
            // There is no ordering, so when a pair has several rows, which one is returned is not
            // fixed.
            return FirstOrDefault("select * from [SubjectAreaSetting] where areaId=@0 and carTypeId=@1", areaId, carTypeId);
        }

        public int DeleteByAreaIdAndCarId(string areaId, Guid carTypeId)
        {
            // Deletes every row for the pair and returns how many were removed.
            return Execute("delete from [SubjectAreaSetting] where areaId=@0 and carTypeId=@1", areaId, carTypeId);
        }

        /// <summary>
        /// 每次都新建一行（调用方会复用同一对象）
        /// </summary>
        public object Add(SubjectAreaSetting item)
        {
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
