/*
 * Inserts sign-in records and reads the latest one for a driver or an invite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverSignInRecordService : ServiceBase<DriverSignInRecord>
    {
        public object Add(DriverSignInRecord model)
        {
            return Insert(model);
        }

        /// <summary>
        /// 司机（或某次邀约）最近的签到记录
        /// </summary>
        public override DriverSignInRecord GetModel(Guid id)
        {
            // One Guid is tested against both userId and inviteId, and the newest signInTime wins.
            return FirstOrDefault("select * from [DriverSignInRecord] where userId=@0 or inviteId=@0 order by signInTime desc limit 1", id);
        }
    }
}
