/*
 * Returns the latest BusinessCooperation registration for a phone number, ordered by CreateTime
 * descending so the newest comes first.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class BusinessCooperationService : ServiceBase<BusinessCooperation>
    {
        /// <summary>
        /// 该手机号最近的登记
        /// </summary>
        public BusinessCooperation Info(string mobile)
        {
            return FirstOrDefault("select * from BusinessCooperation where Mobile=@0 order by CreateTime desc", mobile);
        }
    }
}
