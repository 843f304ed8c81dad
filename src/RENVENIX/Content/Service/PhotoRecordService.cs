/*
 * Looks up the newest PhotoRecord for an order number by sorting on createTime descending and
 * keeping one row, so an order with several records yields the latest and one with none yields
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class PhotoRecordService : ServiceBase<PhotoRecord>
    {
        /// <summary>
        /// 订单的照片记录
        /// </summary>
        public PhotoRecord GetModelByOrderno(string orderNo)
        {
            return FirstOrDefault("select * from [PhotoRecord] where orderNo=@0 order by createTime desc limit 1", orderNo);
        }
    }
}
