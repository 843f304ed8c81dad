/*
 * Reads and updates the Comment table: lookup by order number, back-office handling of one review,
 * and an average star per driver. The Where and NullFilters overrides add filters to the base
 * paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class CommentService : ServiceBase<Comment>
    {
        public Comment GetModelByNo(string orderNo)
        {
            return FirstOrDefault("select * from [Comment] where orderNo=@0", orderNo);
        }

        /// <summary>
        /// 后台处理评价：记录处理人、时间、状态和说明，可改内容和星级
        /// </summary>
        public bool UpdateCommentStatus(string dealUser, DateTime dealTime, int status, string reason, Guid id, string content, string star)
        {
            // int.TryParse runs while the argument list is built, so @6 says whether star parsed
            // and @7 holds its value. When star is not a number, the case keeps the stored star:
            // "4" sets 4, "" leaves it unchanged. The method returns true when any row changed.
            int value;
            return Execute("update [Comment] set dealUser=@0, dealTime=@1, status=@2, reason=@3, content=@5, star=case when @6 then @7 else star end where id=@4",
                dealUser, dealTime, status, reason, id, content, int.TryParse(star, out value), value) > 0;
        }

        /// <summary>
        /// 工人平均星级（没有评价时为 5）
        /// </summary>
        public decimal GetWorkerStar(Guid id)
        {
            // Only enabled comments are averaged. When none match, avg gives null and the ?? turns
            // it into 5. The Guid is passed in its string form.
            return Db.ExecuteScalar<decimal?>("select avg(star) from [Comment] where driverId=@0 and enabled=1", id.ToString()) ?? 5;
        }

        /// <summary>
        /// 司机平均星级（没有评价时为 5）
        /// </summary>
        public decimal GetDriverStar(Guid id)
        {
            // Returns the same value as GetWorkerStar, since both average over driverId.
            return GetWorkerStar(id);
        }

        /// <summary>
        /// content 为任意值时只取有文字的评价；contents 按内容模糊查找
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "content")
            {
                // coalesce treats null content as empty, so both null and empty text are excluded,
                // whatever the value.
                sql.Append("and coalesce(content,'')<>''");
                return true;
            }
            if (key == "contents")
            {
                // 评价列表按"评价内容"查找
                sql.Append("and content like @0", "%" + value + "%");
                return true;
            }
            return false;
        }

        /// <summary>
        /// shipperId / driverId 给 null（手机号找不到用户）：不匹配任何行
        /// </summary>
        protected override bool NullFilters(string key)
        {
            return key == "shipperId" || key == "driverId";
        }
    }
}
