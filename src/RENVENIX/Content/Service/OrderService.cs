using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderService : ServiceBase<Order>
    {
        public Order GetOrderInfo(string orderNo)
        {
            return FirstOrDefault("select * from [Order] where orderNo=@0", orderNo);
        }

        public Order GetLastOrderByUserId(string userId)
        {
            return FirstOrDefault("select * from [Order] where shipperId=@0 order by createTime desc", userId);
        }

        /// <summary>
        /// 工人接的工单总数
        /// </summary>
        public int GeWorkerSnapTotalCount(string userId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [Order] where businessId=@0 and OrderTypes=3", userId);
        }

        /// <summary>
        /// 司机接的订单总数
        /// </summary>
        public int GetDriverSnapTotalCount(string userId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [Order] where businessId=@0 and OrderTypes<>3", userId);
        }
    }
}
