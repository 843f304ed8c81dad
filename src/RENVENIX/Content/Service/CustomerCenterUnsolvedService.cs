/*
 * Reads the unsolved reasons in createTime order and inserts new reasons with a generated id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 未解决原因
    /// </summary>
    public class CustomerCenterUnsolvedService : ServiceBase<CustomerCenterUnsolved>
    {
        /// <summary>
        /// 供问题 questionId 勾选的全部原因，按添加先后
        /// </summary>
        public List<CustomerCenterUnsolved> GetListById(Guid questionId)
        {
            return Fetch("select * from [CustomerCenterUnsolved] order by createTime");
        }

        public object Add(CustomerCenterUnsolved item)
        {
            // The id is overwritten with a new Guid, so any id the caller set is ignored and each
            // call adds a row.
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
