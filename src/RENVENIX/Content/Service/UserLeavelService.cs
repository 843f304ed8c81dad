/*
 * Holds the level definitions and assigns each user a level. SetUserLeavel relies on GetList
 * returning levels with the highest sortId first, so the first level whose thresholds are met is
 * the highest one reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserLeavelService : ServiceBase<UserLeavel>
    {
        /// <summary>
        /// 全部等级，从高到低
        /// </summary>
        public override IEnumerable<UserLeavel> GetList()
        {
            return Fetch("select * from [UserLeavel] order by sortId desc");
        }

        /// <summary>
        /// 用户（司机或工人）当前的等级
        /// </summary>
        public UserLeavel getLevelModelByUserId(string userId)
        {
            return FirstOrDefault("select l.* from [UserLeavel] l join [UserLeavelCorrelation] c on c.userLeavelId=l.id where c.useId=@0", userId);
        }

        /// <summary>
        /// 按完成单量和评分定用户的等级：取达标的最高一级，都不达标取最低一级
        /// </summary>
        public void SetUserLeavel(Guid userId, int finishedCount, decimal star, bool worker)
        {
            var levels = GetList().ToList();
            if (levels.Count == 0)
            {
                return;
            }
            // Workers are judged on workerOrderCount and workerStar, and everyone else on
            // orderCount and star. Example: levels need 100, 50 and 0 orders, and a user has 60
            // orders with enough stars; the 50-order level matches first. If nothing matches, Last
            // picks the lowest sortId.
            var level = levels.FirstOrDefault(l => worker
                ? finishedCount >= l.workerOrderCount && star >= l.workerStar
                : finishedCount >= l.orderCount && star >= l.star) ?? levels.Last();
            // The row is updated first and inserted only when the update changed nothing, which
            // keeps one correlation row per useId.
            if (Db.Execute("update [UserLeavelCorrelation] set userLeavelId=@1, updateTime=@2 where useId=@0", userId, level.id, DateTime.Now) == 0)
            {
                Db.Insert(new UserLeavelCorrelation { id = Guid.NewGuid(), useId = userId, userLeavelId = level.id, updateTime = DateTime.Now });
            }
        }
    }
}
