using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverSchoolSettingReadService : ServiceBase<DriverSchoolSettingRead>
    {
        /// <summary>
        /// 司机的全部学习记录
        /// </summary>
        public IEnumerable<DriverSchoolSettingRead> GetListAllByType(string userId)
        {
            return Fetch("select * from [DriverSchoolSettingRead] where userId=@0", userId);
        }
    }
}
