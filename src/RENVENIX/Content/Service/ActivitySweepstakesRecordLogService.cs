/*
 * Pages sweepstakes record log rows with no filter: the base Page gets a null where set and only a
 * sort order.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesRecordLogService : ServiceBase<ActivitySweepstakesRecordLog>
    {
        public Repository.Page<ActivitySweepstakesRecordLog> Page(int pageIndex, int pageSize, string orderBy)
        {
            return Page(pageIndex, pageSize, null, orderBy);
        }
    }
}
