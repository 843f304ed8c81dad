/*
 * Reads and adds QuestionProcessFlow rows: a question's steps in updateTime order, and inserts
 * that each get a new Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 订单问题处理过程
    /// </summary>
    public class QuestionProcessFlowService : ServiceBase<QuestionProcessFlow>
    {
        /// <summary>
        /// 问题记录的处理过程，按时间先后
        /// </summary>
        public List<QuestionProcessFlow> GetListByNo(Guid questionId)
        {
            return Fetch("select * from [QuestionProcessFlow] where questionId=@0 order by updateTime", questionId);
        }

        public object Add(QuestionProcessFlow item)
        {
            // A fresh id on every call means that reusing one object across calls adds a new row
            // each time instead of clashing on the key.
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
