using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WorkerTypeDictionaryService : ServiceBase<WorkerTypeDictionary>
    {
        public WorkerTypeDictionary GetModelByWorkerCode(string code)
        {
            return FirstOrDefault("select * from [WorkerTypeDictionary] where code=@0", code);
        }
    }
}
