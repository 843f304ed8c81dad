/*
 * Looks up a worker's points row by user id, returning null when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WorkerPointService : ServiceBase<WorkerPoint>
    {
        public WorkerPoint GetWorkerPoint(string userId)
        {
            return FirstOrDefault("select * from [WorkerPoint] where userId=@0", userId);
        }
    }
}
