/*
 * Reads the gig-work type dictionary: the whole list ordered by code, or the first row whose code
 * or name matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 零工工种字典
    /// </summary>
    public class ZWorkerTypeDictionaryService : ServiceBase<ZWorkerTypeDictionary>
    {
        public override IEnumerable<ZWorkerTypeDictionary> GetList()
        {
            return Fetch("select * from [ZWorkerTypeDictionary] order by code");
        }

        public ZWorkerTypeDictionary GetModelByWorkerCode(string code)
        {
            // The value is bound as parameter @0 rather than spliced into the SQL.
            return FirstOrDefault("select * from [ZWorkerTypeDictionary] where code=@0", code);
        }

        public ZWorkerTypeDictionary GetWorkerIdByName(string name)
        {
            return FirstOrDefault("select * from [ZWorkerTypeDictionary] where name=@0", name);
        }
    }
}
