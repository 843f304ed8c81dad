/*
 * Reads the table that links users to levels. GetUserLeavel returns every row, unfiltered and in
 * no set order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserLeavelCorrelationService : ServiceBase<UserLeavelCorrelation>
    {
        /// <summary>
        /// 所有已定等级的用户
        /// </summary>
        public List<UserLeavelCorrelation> GetUserLeavel()
        {
            return Fetch("select * from [UserLeavelCorrelation]");
        }
    }
}
