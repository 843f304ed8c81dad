using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserWorkerService : ServiceBase<UserWorker>
    {
        public UserWorker GetById(string id)
        {
            return FirstOrDefault("select * from [UserWorker] where id=@0", id);
        }
    }
}
