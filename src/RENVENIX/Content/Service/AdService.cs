/*
 * Ad service over ServiceBase; IsRepeatTitle reports whether any Ad row already has exactly the
 * given title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 广告位
    /// </summary>
    public class AdService : ServiceBase<Ad>
    {
        public bool IsRepeatTitle(string title)
        {
            return Db.ExecuteScalar<int>("select count(*) from [Ad] where title=@0", title) > 0;
        }
    }
}
