/*
 * Pages exchange records with no filter, passing null as the where dictionary to the base Page.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeRecordLogService : ServiceBase<ActivityExchangeRecordLog>
    {
        public Repository.Page<ActivityExchangeRecordLog> Page(int pageIndex, int pageSize, string orderBy)
        {
            return Page(pageIndex, pageSize, null, orderBy);
        }
    }
}
