/*
 * Looks up the Device row for a user by matching the userid column and takes the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DeviceService : ServiceBase<Device>
    {
        public Device GetByUserid(string userId)
        {
            return FirstOrDefault("select * from [Device] where userid=@0", userId);
        }
    }
}
