/*
 * Looks up a SubjectQuestion by its Guid key through the base GetModel.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 考题
    /// </summary>
    public class SubjectQuestionService : ServiceBase<SubjectQuestion>
    {
        public SubjectQuestion GetModelById(Guid id)
        {
            return GetModel(id);
        }
    }
}
