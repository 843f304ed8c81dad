/*
 * Generic base for freeze-record services. T's table holds freeze records keyed by userid, and
 * userTable names the table whose isBlock flag marks a user as frozen. A record is active while
 * its status is 0. ResetRecord and UpdateUserBlockRecode close active records by setting status to
 * 1, while UpdateIsBlock and UpdateThemBlock flip the user's flag. Subclasses supply userTable
 * through the protected constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 冻结记录（司机、工人）的共用读写；userTable 为被冻结用户的表
    /// </summary>
    public class BlockRecordService<T> : ServiceBase<T> where T : class, new()
    {
        /// <summary>
        /// This name is concatenated straight into the user-update SQL, so the subclass must pass a
        /// plain table name.
        /// </summary>
        private readonly string userTable;

        protected BlockRecordService(string userTable)
        {
            this.userTable = userTable;
        }

        protected Repository.Page<T> RecordPage(int page, int size, string userId)
        {
            // Pages below 1 become page 1, and the newest records come first.
            return ToPage(Db.Page<T>(Math.Max(page, 1), size, "select * from " + TableName + " where userid=@0 order by createTime desc", userId));
        }

        /// <summary>
        /// 用户生效中的冻结记录（取其操作人）
        /// </summary>
        public List<T> getManagerUser(Guid userId)
        {
            return Fetch("select * from " + TableName + " where userid=@0 and status=0 order by createTime", userId);
        }

        /// <summary>
        /// 结束用户以前的冻结记录
        /// </summary>
        protected int ResetRecord(Guid userId)
        {
            // Returns how many records were closed, which is 0 when the user had none active.
            return Execute("update " + TableName + " set status=1 where userid=@0 and status=0", userId);
        }

        /// <summary>
        /// 解冻：生效中的记录写上解冻时间、原因、操作人并结束
        /// </summary>
        public int UpdateUserBlockRecode(DateTime? finishedTime, string remarks, string managerUser, Guid userId)
        {
            return Execute("update " + TableName + " set finishedTime=@0, remarks=@1, managerUser=@2, status=1 where userid=@3 and status=0", finishedTime, remarks, managerUser, userId);
        }

        /// <summary>
        /// 冻结用户，返回改动行数
        /// </summary>
        public int UpdateIsBlock(Guid userId)
        {
            return Execute("update " + userTable + " set isBlock=1 where id=@0", userId);
        }

        /// <summary>
        /// 解冻冻结中的用户，返回改动行数
        /// </summary>
        public int UpdateThemBlock(Guid userId)
        {
            // The isBlock=1 guard leaves users who are not frozen untouched and returns 0 for
            // them, so callers can tell whether anything was actually unfrozen.
            return Execute("update " + userTable + " set isBlock=0 where id=@0 and isBlock=1", userId);
        }

        /// <summary>
        /// 短信通知用户已解冻
        /// </summary>
        public void SendUnfreezeMsg(string tel)
        {
            Sms.SmsClient.Send(tel, "您的账号已解冻，恢复使用权限，请严格按照平台标准为客户服务。");
        }
    }
}
