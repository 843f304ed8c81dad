/*
 * Manages rows linking a question to unsolved reasons, keyed by customerCenterQuestionId: it
 * fetches a question's links, deletes them all, or inserts a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 常见问题与未解决原因的关联
    /// </summary>
    public class CustomerCenterUnsolvedCorrelationService : ServiceBase<CustomerCenterUnsolvedCorrelation>
    {
        /// <summary>
        /// 问题勾选的原因
        /// </summary>
        public List<CustomerCenterUnsolvedCorrelation> GetListById(Guid questionId)
        {
            // The query has no order by, so the rows come in no set order.
            return Fetch("select * from [CustomerCenterUnsolvedCorrelation] where customerCenterQuestionId=@0", questionId);
        }

        public int DeleteByQuestionId(Guid questionId)
        {
            // Returns how many links were removed, 0 if the question had none.
            return Execute("delete from [CustomerCenterUnsolvedCorrelation] where customerCenterQuestionId=@0", questionId);
        }

        /// <summary>
        /// 每次都新建一行（调用方会复用同一对象）
        /// </summary>
        public object Add(CustomerCenterUnsolvedCorrelation item)
        {
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
