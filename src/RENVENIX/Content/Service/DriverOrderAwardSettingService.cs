/*
 * Gives the DriverOrderAwardSetting model the base service's data access, with nothing added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverOrderAwardSettingService : ServiceBase<DriverOrderAwardSetting>
    {
    }
}
