/*
 * Handles worker block records on top of BlockRecordService bound to the UserWorker table, with
 * wrappers for paging and resetting, a latest-record lookup and a conditional delete.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人冻结记录
    /// </summary>
    public class WorkerBlockRecordService : BlockRecordService<WorkerBlockRecord>
    {
        /// <summary>
        /// The table name is passed with its brackets.
        /// </summary>
        public WorkerBlockRecordService() : base("[UserWorker]")
        {
        }

        public Repository.Page<WorkerBlockRecord> getWorkerBlockRecord(int page, int size, string userId)
        {
            return RecordPage(page, size, userId);
        }

        public int ResetWorkerBlockRecord(Guid userId)
        {
            return ResetRecord(userId);
        }

        /// <summary>
        /// 工人最新的一条冻结记录
        /// </summary>
        public WorkerBlockRecord getNewRecord(Guid userId)
        {
            // Null when the worker has no record.
            return FirstOrDefault("select * from [WorkerBlockRecord] where userid=@0 order by createTime desc", userId);
        }

        /// <summary>
        /// 按条件删除，如 Delete("where id=@0", id)
        /// </summary>
        public int Delete(string where, params object[] args)
        {
            // where is appended as written after the table name, so an empty string deletes every
            // row; args fill its @ placeholders.
            return Execute("delete from [WorkerBlockRecord] " + where, args);
        }
    }
}
