using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class CommentService : ServiceBase<Comment>
    {
        public Comment GetModelByNo(string orderNo)
        {
            return FirstOrDefault("select * from [Comment] where orderNo=@0", orderNo);
        }
    }
}
