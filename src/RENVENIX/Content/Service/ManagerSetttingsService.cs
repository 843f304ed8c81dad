/*
 * Looks up the settings row of one admin by managerId and returns the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ManagerSetttingsService : ServiceBase<ManagerSetttings>
    {
        public ManagerSetttings GetManagerSetttingsByManagerId(int managerId)
        {
            return FirstOrDefault("select * from [ManagerSetttings] where managerId=@0", managerId);
        }
    }
}
