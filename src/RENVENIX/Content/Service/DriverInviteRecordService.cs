/*
 * Inserts driver invite records and reads them per driver, either the latest one or a page sorted
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverInviteRecordService : ServiceBase<DriverInviteRecord>
    {
        public object Add(DriverInviteRecord model)
        {
            return Insert(model);
        }

        /// <summary>
        /// 司机最近一次邀约记录（参数为司机 id）
        /// </summary>
        public override DriverInviteRecord GetModel(Guid userId)
        {
            // This override changes what GetModel means for this service: the Guid is matched
            // against userId, not the record id.
            return FirstOrDefault("select * from [DriverInviteRecord] where userId=@0 order by createTime desc limit 1", userId);
        }

        /// <summary>
        /// 司机的邀约记录，新的在前
        /// </summary>
        public Repository.Page<DriverInviteRecord> GetDriverInviteList(string userId, int pageIndex, int pageSize)
        {
            // A page index below 1 is raised to 1 before NPoco paging. ToPage converts the result
            // to the repository page type.
            return ToPage(Db.Page<DriverInviteRecord>(Math.Max(pageIndex, 1), pageSize, "select * from [DriverInviteRecord] where userId=@0 order by createTime desc", userId));
        }
    }
}
