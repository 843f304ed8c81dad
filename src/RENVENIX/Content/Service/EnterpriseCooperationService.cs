/*
 * Supplies the search conditions for enterprise cooperation applications.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 企业合作申请
    /// </summary>
    public class EnterpriseCooperationService : ServiceBase<EnterpriseCooperation>
    {
        /// <summary>
        /// name 企业名称、city 城市（模糊）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // Only these two keys are used as column names, each with a substring match; any other
            // key returns false.
            if (key == "name" || key == "city")
            {
                sql.Append("and [" + key + "] like @0", "%" + value + "%");
                return true;
            }
            return false;
        }
    }
}
