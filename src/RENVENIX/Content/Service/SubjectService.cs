/*
 * Reads, deletes and adds Subject rows. Lookups accept either the row id or the question id, and a
 * delete removes every row of a question.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 考题与答案的对应
    /// </summary>
    public class SubjectService : ServiceBase<Subject>
    {
        /// <summary>
        /// 按行 id 或考题 id 取一行
        /// </summary>
        public Subject GetModelById(Guid id)
        {
            // One Guid is tested against both columns with no ordering, so if it matched different
            // rows, which one is returned is not fixed.
            return FirstOrDefault("select * from [Subject] where id=@0 or questionId=@0", id);
        }

        public int DeleteByQuestionId(Guid questionId)
        {
            return Execute("delete from [Subject] where questionId=@0", questionId);
        }

        /// <summary>
        /// 每次都新建一行（调用方会复用同一对象）
        /// </summary>
        public object Add(Subject item)
        {
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
