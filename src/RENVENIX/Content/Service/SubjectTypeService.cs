/*
 * Looks up a SubjectType by its string key through the base GetModel.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 题目归档
    /// </summary>
    public class SubjectTypeService : ServiceBase<SubjectType>
    {
        public SubjectType GetModelById(string id)
        {
            return GetModel(id);
        }
    }
}
