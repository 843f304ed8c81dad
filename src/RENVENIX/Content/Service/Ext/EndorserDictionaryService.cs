/*
 * Fetches the profession entry an endorser selected, by its id; a null id matches no row.
 */
using System;
using RENVENIX.Content.Model.Ext;

namespace RENVENIX.Content.Service.Ext
{
    public class EndorserDictionaryService : ServiceBase<EndorserDictionary>
    {
        /// <summary>
        /// 代言人所选的职业
        /// </summary>
        public EndorserDictionary GetEndorserDictionarySelectedById(Guid? id)
        {
            return FirstOrDefault("select * from EndorserDictionary where Id=@0", id);
        }
    }
}
