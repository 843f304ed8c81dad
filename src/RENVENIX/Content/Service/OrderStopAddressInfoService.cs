/*
 * Lists one order's stop addresses by orderNo, in the route order given by sortId.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderStopAddressInfoService : ServiceBase<OrderStopAddressInfo>
    {
        /// <summary>
        /// 订单各经停地，按顺序
        /// </summary>
        public List<OrderStopAddressInfo> GetOrderLocationList(string orderNo)
        {
            return Fetch("select * from OrderStopAddressInfo where orderNo=@0 order by sortId", orderNo);
        }
    }
}
