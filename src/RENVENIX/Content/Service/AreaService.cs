using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class AreaService : ServiceBase<Area>
    {
        public Area GetAreaByCityId(string cityId)
        {
            return FirstOrDefault("select * from [Area] where cityId=@0", cityId);
        }
    }
}
