/*
 * Inserts a DriverCollerUserRecord row and returns whatever the base Insert returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverCollerUserRecordService : ServiceBase<DriverCollerUserRecord>
    {
        public object Add(DriverCollerUserRecord model)
        {
            return Insert(model);
        }
    }
}
