/*
 * Reads feature dictionary entries, either all of them or only those linked to one vehicle type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型特性字典
    /// </summary>
    public class CarTypeFeatureDictionaryService : ServiceBase<CarTypeFeatureDictionary>
    {
        /// <summary>
        /// Declared with 'new', so it hides the base GetList only when called through a
        /// CarTypeFeatureDictionaryService reference.
        /// </summary>
        public new List<CarTypeFeatureDictionary> GetList()
        {
            return Fetch("select * from [CarTypeFeatureDictionary]");
        }

        /// <summary>
        /// 某车型（编码）关联的特性
        /// </summary>
        public List<CarTypeFeatureDictionary> GetListByRemorks(string carTypeCode)
        {
            // Joins through the CarTypeFeature link table and matches the type by its code, not
            // its id.
            return Fetch("select f.* from [CarTypeFeatureDictionary] f join [CarTypeFeature] cf on cf.carTypeFeatureDictionaryId=f.id join [CarTypeDictionary] t on t.id=cf.carTypeDictionaryId where t.code=@0", carTypeCode);
        }
    }
}
