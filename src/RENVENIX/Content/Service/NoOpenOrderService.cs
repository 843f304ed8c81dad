/*
 * Looks up a NoOpenOrder row by orderNo and reuses OrderService.OrderWhere for list filtering, so
 * it takes the same keys as orders.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class NoOpenOrderService : ServiceBase<NoOpenOrder>
    {
        public NoOpenOrder GetOrderInfo(string orderNo)
        {
            return FirstOrDefault("select * from NoOpenOrder where orderNo=@0", orderNo);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            return OrderService.OrderWhere(sql, key, value);
        }
    }
}
