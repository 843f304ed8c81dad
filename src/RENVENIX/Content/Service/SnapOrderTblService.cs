/*
 * Counts a user's SnapOrderTbl rows whose OrderTypes is 3, the figure the method's summary calls
 * the worker's snap count.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class SnapOrderTblService : ServiceBase<SnapOrderTbl>
    {
        /// <summary>
        /// 工人抢单（含未抢到）次数
        /// </summary>
        public int GetWorkerAddTotalCount(string userId)
        {
            return Db.ExecuteScalar<int>("select count(*) from SnapOrderTbl where userId=@0 and OrderTypes=3", userId);
        }
    }
}
