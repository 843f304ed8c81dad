/*
 * Looks up a QuestionCategory by its Guid key through the base GetModel.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 订单问题类型
    /// </summary>
    public class QuestionCategoryService : ServiceBase<QuestionCategory>
    {
        public QuestionCategory GetModelById(Guid id)
        {
            return GetModel(id);
        }
    }
}
