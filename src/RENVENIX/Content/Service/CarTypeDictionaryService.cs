using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class CarTypeDictionaryService : ServiceBase<CarTypeDictionary>
    {
        public CarTypeDictionary GetModelByCarCode(string code)
        {
            return FirstOrDefault("select * from [CarTypeDictionary] where code=@0", code);
        }
    }
}
