/*
 * Looks up cooperating platforms, resolves a gift package id to its platform, and counts the
 * platforms that share a name.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityCollaborateSettingService : ServiceBase<ActivityCollaborateSetting>
    {
        /// <summary>
        /// 合作平台：id 为平台 id，或为礼包 id 时取礼包所属平台
        /// </summary>
        public ActivityCollaborateSetting GetNameById(Guid id)
        {
            // One query covers both kinds of id: a row matches either directly or through the
            // package's activityCorrelationSettingId.
            return FirstOrDefault("select * from ActivityCollaborateSetting where id=@0 or id=(select activityCorrelationSettingId from ActivityGiftPackageSetting where id=@0)", id);
        }

        /// <summary>
        /// 同名平台的个数
        /// </summary>
        public int IsReapeat(string name)
        {
            // A result of 0 means no platform has the name yet.
            return Db.ExecuteScalar<int>("select count(*) from ActivityCollaborateSetting where name=@0", name);
        }
    }
}
