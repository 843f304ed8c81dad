/*
 * Maintains the link rows between vehicle types and feature dictionary entries. It lists a type's
 * links, adds a link only when it is missing, and deletes a single type-feature pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型与特性的关联
    /// </summary>
    public class CarTypeFeatureService : ServiceBase<CarTypeFeature>
    {
        public List<CarTypeFeature> getFeatureListByCarId(string carTypeId)
        {
            return Fetch("select * from [CarTypeFeature] where carTypeDictionaryId=@0", carTypeId);
        }

        /// <summary>
        /// 关联不存在时加上
        /// </summary>
        public void UpdateCarTypeFeature(CarTypeFeature item)
        {
            // Checking for the exact type and feature pair first stops repeat calls from adding
            // duplicate links; the check and the insert are separate queries.
            if (FirstOrDefault("select * from [CarTypeFeature] where carTypeDictionaryId=@0 and carTypeFeatureDictionaryId=@1", item.carTypeDictionaryId, item.carTypeFeatureDictionaryId) == null)
            {
                Insert(item);
            }
        }

        public int deleteCarFeatureById(Guid carTypeId, Guid featureId)
        {
            // Returns how many rows were deleted, which is 0 when the pair was not linked.
            return Execute("delete from [CarTypeFeature] where carTypeDictionaryId=@0 and carTypeFeatureDictionaryId=@1", carTypeId, featureId);
        }
    }
}
