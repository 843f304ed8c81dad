/*
 * Checks ad settings titles for duplicates by counting rows with exactly that title; any count
 * above zero means the title is already used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 开屏广告
    /// </summary>
    public class AdSettingsService : ServiceBase<AdSettings>
    {
        public bool IsRepeatTitle(string title)
        {
            return Db.ExecuteScalar<int>("select count(*) from [AdSettings] where title=@0", title) > 0;
        }
    }
}
