/*
 * Lists the grab attempts recorded for one order, oldest first, so they read in the order they
 * happened.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 订单的抢单记录
    /// </summary>
    public class EnterSnapRecordService : ServiceBase<EnterSnapRecord>
    {
        public List<EnterSnapRecord> GetListByno(string orderNo)
        {
            return Fetch("select * from [EnterSnapRecord] where orderNo=@0 order by createTime", orderNo);
        }
    }
}
