/*
 * Driver freeze records, built on BlockRecordService with the [UserBusiness] table name.
 */
using System;
using RENVENIX.Content.Model.Ext;

namespace RENVENIX.Content.Service.Ext
{
    /// <summary>
    /// 司机冻结记录
    /// </summary>
    public class UserBlockRecordService : BlockRecordService<UserBlockRecord>
    {
        /// <summary>
        /// Passes the bracketed table name to the base class, which the inherited RecordPage and
        /// ResetRecord are given to work with.
        /// </summary>
        public UserBlockRecordService() : base("[UserBusiness]")
        {
        }

        public Repository.Page<UserBlockRecord> getUserBlockRecord(int page, int size, string userId)
        {
            return RecordPage(page, size, userId);
        }

        public int ResetUserBlockRecord(Guid userId)
        {
            return ResetRecord(userId);
        }
    }
}
