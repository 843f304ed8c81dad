using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverPointService : ServiceBase<DriverPoint>
    {
        public DriverPoint GetDriverPoint(string userId)
        {
            return FirstOrDefault("select * from [DriverPoint] where userId=@0", userId);
        }
    }
}
