/*
 * Fetches an order's estimate; when an orderNo has several rows, the one with the newest
 * createTime wins.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderEstimateService : ServiceBase<OrderEstimate>
    {
        public OrderEstimate GetOrderByOrderNo(string orderNo)
        {
            return FirstOrDefault("select * from OrderEstimate where orderNo=@0 order by createTime desc", orderNo);
        }
    }
}
