/*
 * Records the handling steps of a feedback item and lists them by updateTime, oldest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 意见反馈处理过程
    /// </summary>
    public class FeedBackProcessDetailService : ServiceBase<FeedBackProcessDetail>
    {
        /// <summary>
        /// 反馈的处理过程，按时间先后
        /// </summary>
        public List<FeedBackProcessDetail> GetListById(Guid feedbackId)
        {
            return Fetch("select * from [FeedBackProcessDetail] where feedbackId=@0 order by updateTime", feedbackId);
        }

        public object Add(FeedBackProcessDetail item)
        {
            // Any id already set is replaced by a new Guid, so callers need not set one. Insert's
            // result is returned as is.
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
