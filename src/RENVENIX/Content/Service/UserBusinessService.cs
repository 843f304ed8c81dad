using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserBusinessService : ServiceBase<UserBusiness>
    {
        public UserBusiness GetById(string id)
        {
            return FirstOrDefault("select * from [UserBusiness] where id=@0", id);
        }
    }
}
