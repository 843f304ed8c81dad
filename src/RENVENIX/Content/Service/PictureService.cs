using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class PictureService : ServiceBase<Picture>
    {
        public Picture GetPicture(string id)
        {
            return FirstOrDefault("select * from [Picture] where id=@0", id);
        }
    }
}
