/*
 * Filters order groups: the remark key matches text inside either the title column or the remark
 * column. Other keys are left unhandled.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderGroupService : ServiceBase<OrderGroup>
    {
        /// <summary>
        /// remark：标题或备注包含关键字
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "remark")
            {
                sql.Append("and (title like @0 or remark like @0)", "%" + value + "%");
                return true;
            }
            return false;
        }
    }
}
