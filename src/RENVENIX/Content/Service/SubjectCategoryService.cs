/*
 * Looks up a SubjectCategory by its string key through the base GetModel.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 考题类型
    /// </summary>
    public class SubjectCategoryService : ServiceBase<SubjectCategory>
    {
        public SubjectCategory GetModelById(string id)
        {
            return GetModel(id);
        }
    }
}
