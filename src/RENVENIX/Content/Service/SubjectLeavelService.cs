/*
 * Looks up a SubjectLeavel by its string key through the base GetModel.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 题目等级
    /// </summary>
    public class SubjectLeavelService : ServiceBase<SubjectLeavel>
    {
        public SubjectLeavel GetModelById(string id)
        {
            return GetModel(id);
        }
    }
}
