using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserShipperService : ServiceBase<UserShipper>
    {
        public UserShipper GetById(string id)
        {
            return FirstOrDefault("select * from [UserShipper] where id=@0", id);
        }
    }
}
