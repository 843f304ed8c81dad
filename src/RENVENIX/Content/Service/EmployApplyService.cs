/*
 * Lists the applications for one hiring order by its order number, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class EmployApplyService : ServiceBase<EmployApply>
    {
        /// <summary>
        /// 招工单的报名
        /// </summary>
        public List<EmployApply> GetEmployApplyListByNo(string orderNo)
        {
            return Fetch("select * from [EmployApply] where orderNo=@0 order by createTime desc", orderNo);
        }
    }
}
