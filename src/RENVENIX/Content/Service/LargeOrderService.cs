/*
 * Large orders are filtered with the same condition keys as ordinary orders, through
 * OrderService.OrderWhere.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class LargeOrderService : ServiceBase<LargeOrder>
    {
        protected override bool Where(Sql sql, string key, string value)
        {
            return OrderService.OrderWhere(sql, key, value);
        }
    }
}
