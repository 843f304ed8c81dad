/*
 * Reads, deletes and adds the SubjetAnswerd rows of a question, matched through the questiontId
 * column. GetListById returns the same list as GetListByQuestionId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 考题的备选答案
    /// </summary>
    public class SubjetAnswerdService : ServiceBase<SubjetAnswerd>
    {
        public SubjetAnswerd GetModelById(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 考题的答案，按添加先后
        /// </summary>
        public List<SubjetAnswerd> GetListByQuestionId(Guid questionId)
        {
            return Fetch("select * from [SubjetAnswerd] where questiontId=@0 order by createTime", questionId);
        }

        public List<SubjetAnswerd> GetListById(Guid questionId)
        {
            return GetListByQuestionId(questionId);
        }

        public int DeleteByQuestionId(Guid questionId)
        {
            // Removes every answer of the question and returns how many were deleted.
            return Execute("delete from [SubjetAnswerd] where questiontId=@0", questionId);
        }

        /// <summary>
        /// 每次都新建一行（调用方会复用同一对象）
        /// </summary>
        public object Add(SubjetAnswerd item)
        {
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
