/*
 * Maintains the links between vehicle types and service packages in the same way as the feature
 * links: it lists by type, fetches any one link, adds a link when missing and deletes a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型与服务项的关联
    /// </summary>
    public class CarTypePackageService : ServiceBase<CarTypePackage>
    {
        public List<CarTypePackage> getPackageListByCarId(string carTypeId)
        {
            return Fetch("select * from [CarTypePackage] where carTypeDictionaryId=@0", carTypeId);
        }

        /// <summary>
        /// 车型的任一关联，没有为 null
        /// </summary>
        public CarTypePackage getPackageModelByCarId(Guid carTypeId)
        {
            // The query has no ordering, so when a type has several links the database decides
            // which one comes back.
            return FirstOrDefault("select * from [CarTypePackage] where carTypeDictionaryId=@0", carTypeId);
        }

        /// <summary>
        /// 关联不存在时加上
        /// </summary>
        public void updateCarPackageDictionary(CarTypePackage item)
        {
            // Looks for the exact type and package pair first, so a repeat call does not add a
            // second identical link.
            if (FirstOrDefault("select * from [CarTypePackage] where carTypeDictionaryId=@0 and packageId=@1", item.carTypeDictionaryId, item.packageId) == null)
            {
                Insert(item);
            }
        }

        public int deleteCarPackageDictionaryById(Guid carTypeId, Guid packageId)
        {
            // Returns how many links were removed, which is 0 when the pair did not exist.
            return Execute("delete from [CarTypePackage] where carTypeDictionaryId=@0 and packageId=@1", carTypeId, packageId);
        }
    }
}
