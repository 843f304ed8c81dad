/*
 * Lists all endorser profession entries, sorted by their value column.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model.Ext;

namespace RENVENIX.Content.Service
{
    public class EndorserDictionaryService : ServiceBase<EndorserDictionary>
    {
        /// <summary>
        /// 全部职业
        /// </summary>
        public IEnumerable<EndorserDictionary> GetEndorserDictionaryList()
        {
            return Fetch("select * from EndorserDictionary order by value");
        }
    }
}
