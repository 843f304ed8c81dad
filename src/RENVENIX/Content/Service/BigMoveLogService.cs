/*
 * Returns the latest BigMoveLog registration for a phone number, ordered by CreateTime descending
 * so the newest comes first.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class BigMoveLogService : ServiceBase<BigMoveLog>
    {
        /// <summary>
        /// 该手机号最近的登记
        /// </summary>
        public BigMoveLog Info(string mobile)
        {
            return FirstOrDefault("select * from BigMoveLog where Mobile=@0 order by CreateTime desc", mobile);
        }
    }
}
