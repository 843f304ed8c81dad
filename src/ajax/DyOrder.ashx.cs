/*
 * Admin AJAX handler for orders whose TerminalType is 8 and their transaction records flagged
 * 'dy'. After the admin login check, the action selects a paged order list, one order's
 * transaction list, or a refund of one transaction. List turns each order into a
 * Console_Order_List, picking a pricing label from OrderTypes and MoveHomeType and a status label
 * from GetOrderStatusName. It offers a refund only when a matching unrefunded transaction exists.
 * ReFund sends the amount in cents through DyHelper and, on success only, marks the transaction
 * refunded. Every reply is a TableResult serialized as JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.SS.Formula.Functions;
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Conf;
using RENVENIX.Content.FieldType;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common.Qusay;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using RENVENIX.Content.ResponseModel;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.PriceService;
using RENVENIX.Common.Qusay;

namespace RENVENIX.Web.admin.ajax
{
    public class DyOrder : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// List, TransactionList and ReFund all write their reply through this context, which
        /// ProcessRequest sets first.
        /// </summary>
        private HttpContext _context;
        public void ProcessRequest(HttpContext context)
        {
            ManagePage mp = new ManagePage();
            // A failed login check writes a redirect script to the login page, and Response.End
            // stops the request before the action switch.
            if (!mp.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");//超时处理
                context.Response.End();
            }
            context.Response.ContentType = "text/plain";
            _context = context;
            // Actions are lowercased before matching: "alist" goes to TransactionList and "refund"
            // to ReFund. Any other value writes no body.
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "list":
                    List();
                    break;
                case "alist":
                    TransactionList();
                    break;
                case "refund":
                    ReFund();
                    break;
                
            }
        }

        public void List()
        {

            // page is 1-based. With page 4 and limit 25, Start is 75 and rows 76 to 100 are
            // returned.
            int pageIndex = DTRequest.GetQueryInt("page");//当前页码
            int pageSize = DTRequest.GetQueryInt("limit");//当前页数量
            string searchKwd = DTRequest.GetQueryString("searchKwd");

            List<string> SqlList = new List<string>();
            // The TerminalType condition is always present, so every count and page covers only
            // those orders.
            SqlList.Add("[TerminalType] = 8");
            if (!string.IsNullOrWhiteSpace(searchKwd))
                SqlList.Add("(orderNo=@search or shipperTel=@search)");
            var sqlwhere = string.Join(" and ", SqlList);

            // The count uses the same WHERE clause as the page query, so dataCount is the unpaged
            // total for the pager.
            int count = DbHelper.CurrentDb.ExecuteScalar<int>("select count(*) from [Order] where " + sqlwhere,
                new { search = searchKwd });
            List<RENVENIX.Content.Model.Order> list = DbHelper.CurrentDb.Fetch<RENVENIX.Content.Model.Order>("select * from [Order] where " + sqlwhere+ " order by createTime desc Offset @Start Rows Fetch First @Limit Rows Only",
                new { Start = (pageIndex - 1) * pageSize, Limit = pageSize, search = searchKwd });



            // The whole dictionary is loaded once per request, and JobName is then looked up in
            // memory for each order.
            var jobTypeDicList = DbHelper.CurrentDb.Fetch<WorkerTypeDictionary>("select * from WorkerTypeDictionary");


            List<RENVENIX.Content.ResponseModel.Console_Order_List> result = new List<RENVENIX.Content.ResponseModel.Console_Order_List>();

            var dylist = new List<OrderTransactionLog>();
            // The transaction query runs only when the page has orders, so its IN list is never
            // built from an empty collection.
            if (list.Count > 0)
            {
                dylist = DbHelper.CurrentDb.Fetch<OrderTransactionLog>("select * from OrderTransactionLog where orderNo in (@ordernos) and flag='dy'", new { ordernos = list.Select(t => t.orderNo).ToList() });
            }
            list.ForEach(item=> {

                RENVENIX.Content.ResponseModel.Console_Order_List temp = new RENVENIX.Content.ResponseModel.Console_Order_List();
                temp.shipperTel = item.yhTel;  //还是老的yhTel

                temp.areaName = item.areaName;   
                temp.bookTime = item.bookTime.ToString("yyyy-MM-dd HH:mm");
                temp.createTime = item.createTime.ToString("yyyy-MM-dd HH:mm");
                temp.businessName = item.grName;//还是老的grName
                temp.endAddress = item.endAddress;
                temp.FollowUser = item.FollowUser;
                temp.initOnePrice = item.initOnePrice;
                temp.orderNo = item.orderNo;
                temp.IsMatchOrder = item.IsMatchOrder == 0 ? "否" : "是";
                temp.startAddress = item.startAddress;
                temp.totalAmount = item.totalAmount;
                // JobName is the name whose code equals grType, or null when no dictionary entry
                // matches.
                temp.JobName = jobTypeDicList.Where(j => j.code == item.grType).Select(j => j.name).FirstOrDefault();

                // For OrderTypes 1, any MoveHomeType other than 0 or 1 falls to the last label.
                if (item.OrderTypes == 1)
                {
                    if (item.MoveHomeType == 0)
                        temp.amountType = "计时模式";
                    else if (item.MoveHomeType == 1)
                        temp.amountType = "计量模式"; 
                    else
                        temp.amountType = "客户出价";
                }
                // For OrderTypes 2 and 3, only MoveHomeType 0 and 1 set a label. Other values
                // leave amountType unset, as does any OrderTypes outside 1 to 3.
                if (item.OrderTypes == 2)
                {
                    if (item.MoveHomeType == 0)
                        temp.amountType = "里程计费";
                    else if (item.MoveHomeType == 1)
                        temp.amountType = "客户出价"; 
                }
                if (item.OrderTypes == 3)
                {
                    if (item.MoveHomeType == 0)
                        temp.amountType = "计时";
                    else if (item.MoveHomeType == 1)
                        temp.amountType = "客户出价";
                }
                
                // Refund is offered only if isPay is 1 or 2 and this order has at least one 'dy'
                // transaction with status 1 that is not yet refunded. An order with no such
                // transaction keeps CanRefund unset.
                if ((item.isPay == 1 || item.isPay == 2)   &&   dylist.Any(t=>t.orderNo == item.orderNo && t.status==1 && t.isRefund==false))
                {
                    temp.CanRefund = true;
                }
                temp.status = GetOrderStatusName(item.status, item.cancelStatus);
 

                result.Add(temp);
            });
            TableResult tableResult = new TableResult() {
                data = result,
                code = 0,
                dataCount = count,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }
      
        /// <summary>
        /// Cancellation wins over progress: a non-cancelled order is labelled from its status, but
        /// any listed cancelStatus returns a cancel label whatever the status is.
        /// </summary>
        private string GetOrderStatusName(int type, int cancelStatus)
        {
            //order表的cancelStatus 1货主取消 2司机取消 3系统自动取消
            if (cancelStatus == (int)StatusCancelEnum.shipper)
            {
                return "货主取消";
            }
            else if (cancelStatus == (int)StatusCancelEnum.worker)
            {
                return "司机取消";
            }
            else if (cancelStatus == (int)StatusCancelEnum.system)
            {
                return "系统取消";
            }
            else
            {
                // Several enums share one switch. C# requires all case values to be distinct
                // constants, so two enum members with the same number would stop this from
                // compiling. Unlisted numbers fall to the default label.
                switch (type)
                {
                    #region 本单价掉单状态（搬家）
                    case (int)StatusBook_BanJia.SendOrder:
                        return "待抢单";
                    case (int)StatusBook_BanJia.OrderTaked:
                        return "已抢单";
                    case (int)StatusBook_BanJia.OrderStartTalk:
                        return "司机沟通完成";
                    case (int)StatusBook_BanJia.OrderYdArrive:
                        return "司机开始出发";
                    case (int)StatusBook_BanJia.OrderStartWork:
                        return "司机到达现场";
                    case (int)StatusBook_BanJia.OrderSurecheck:
                        return "确认搬运需求";
                    case (int)StatusBook_BanJia.OrderChecked:
                        return "司机核对服务项";
                    case (int)StatusBook_BanJia.OrderUserSure:
                        return "用户确认服务项";
                    case (int)StatusBook_BanJia.OrderUserCancel:
                        return "用户拒绝服务项";
                    case (int)StatusBook_BanJia.OrderBeginLoad:
                        return "开始装车并计时";
                    case (int)StatusBook_BanJia.OrderLoadEnd:
                        return "装车完成";
                    case (int)StatusBook_BanJia.OrderYdPointAri:
                        return "司机到达经停地";
                    case (int)StatusBook_BanJia.OrderCheckBigthing:
                        return "司机核对大件";
                    case (int)StatusBook_BanJia.OrderUnloadStart:
                        return "开始卸车";
                    case (int)StatusBook_BanJia.OrderEndWorker:
                        return "卸车完成";
                    case (int)StatusBook_BanJia.OrderPay:
                        return "待支付";
                    case (int)StatusBook_BanJia.OrderStartPay:
                        return "支付完成";
                    case (int)StatusBook_BanJia.OrderFinish:
                        return "订单完成";
                    case (int)StatusBook_BanJia.OrderPrePay:
                        return "已支付预付款";
                    case (int)StatusBook_BanJia.OrderAdvancePayment:
                        return "待支付定金";
                    #endregion
                    #region 小单价
                    case (int)StatusDelayBook.DelayOrderA:
                        return "已抢单";
                    case (int)StatusDelayBook.DelayOrderB:
                        return "司机沟通完成";
                    case (int)StatusDelayBook.DelayOrderC:
                        return "司机开始出发";
                    case (int)StatusDelayBook.DelayOrderD:
                        return "司机到达现场";
                    case (int)StatusDelayBook.DelayOrderDB:
                        return "开始服务";
                    case (int)StatusDelayBook.DelayOrderE:
                        return "结束服务";
                    case (int)StatusDelayBook.DelayOrderEB:
                        return "司机点击无附加费用等待客户确认";
                    case (int)StatusDelayBook.DelayOrderF:
                        return "支付完成";
                    case (int)StatusDelayBook.DelayOrderFG:
                        return "订单完成";
                    #endregion
                    #region 工人的订单状态
                    case (int)workStatus.workRob:
                        return "工人已抢单";
                    case (int)workStatus.workChatFinish:
                        return "沟通完成";
                    case (int)workStatus.workHasGone:
                        return "工人赶往现场";
                    case (int)workStatus.workArriveOnSite:
                        return "工人到达现场";
                    case (int)workStatus.workCheckingGoods:
                        return "工人核对货物";
                    case (int)workStatus.workUserSure:
                        return "用户确认";
                    case (int)workStatus.workUserRefuse:
                        return "用户拒绝";
                    case (int)workStatus.workStartService:
                        return "工人开始服务";
                    case (int)workStatus.workFinishService:
                        return "工人结束服务";
                    case (int)workStatus.workAwaitPayment:
                        return "待支付";
                    case (int)workStatus.workPaymentCompleted:
                        return "支付完成";
                    case (int)workStatus.workOrderCompleted:
                        return "订单完成";
                    #endregion
                    #region 订金            
                    case (int)StatusDelayBook.DelayOrderDeposit:
                        return "待支付";

                    #endregion

                    default:
                        return "--";
                }
            }

           
        }
        /// <summary>
        /// Returns every 'dy' transaction for one order, newest first and without paging, so
        /// dataCount equals the number of rows returned.
        /// </summary>
        public void TransactionList()
        {
            string orderno = DTRequest.GetQueryString("orderno");
            //查询所有交易流水记录
            var list = DbHelper.CurrentDb.Fetch<OrderTransactionLog>("select * from [OrderTransactionLog] where orderno=@orderno and flag='dy'" + " order by insertTime desc",
              new { orderno = orderno });

            // A null payAmount becomes 0 and a null refundTime becomes an empty string, so the
            // table never receives nulls for these columns.
            var result= list.Select(t=>new RENVENIX.Content.ResponseModel.Console_TransLog() {
                id=t.id.ToString(),
                insertTime= t.insertTime.ToString("yyyy-MM-dd HH:mm:ss"),
                isRefund=t.isRefund,
                orderNo =t.orderNo,
                payAmount = t.payAmount ?? 0,
                refundTime = t.refundTime == null?"":t.refundTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                status = t.status,
                transactionNo = t.transactionNo,

            }).ToList();
            TableResult tableResult = new TableResult
            {
                data = result,
                code = 0, 
                dataCount = result.Count,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));


        }

        /// <summary>
        /// The transaction must exist and have a payAmount, because both values are read without a
        /// check.
        /// </summary>
        public void ReFund()
        {
            string transactionId = DTRequest.GetFormString("transactionId");
            var transItem = DbHelper.CurrentDb.FirstOrDefault<OrderTransactionLog>("select * from OrderTransactionLog where id=@transactionId", new {transactionId= transactionId });

            // The amount is sent in cents. A payAmount of 12.34 becomes 1234. Convert.ToInt32
            // rounds to the nearest whole number, with ties going to the even one, so 1234.5
            // becomes 1234.
            int amount = (Convert.ToInt32(transItem.payAmount.Value * 100));

            // The call passes the transaction number, the outno, the cent amount, a fixed reason
            // text and the order number, and its state decides everything below.
            var retoken = new DyHelper().ReFund(transItem.transactionNo, transItem.outno, amount, "取消订单", transItem.orderNo, "http://moving-service.example");


            if (retoken.state)
            {
                //退款成功后标记为已退款
                transItem.isRefund = true;
                transItem.refundTime = DateTime.Now;
                // Saving only on success keeps a failed refund eligible in List, because isRefund
                // stays false.
                DbHelper.CurrentDb.Save(transItem);
            }


            TableResult tableResult = new TableResult()
            {
                data = null,
                code = retoken.state ? 0 : 1,
                dataCount = 0,
                msg = retoken.state ? "ok" : retoken.msg
            };
            _context.Response.Write(StringExt.ToJson(tableResult));
        }
        /// <summary>
        /// False gives each request its own instance, so the stored _context is never shared.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Common reply: code 0 for success and non-zero otherwise, msg for text, dataCount for a
        /// total, and data for rows or null.
        /// </summary>
        private class TableResult
        {
            public int code { get; set; }
            public string msg { get; set; }
            public int dataCount { get; set; }
            public object data { get; set; }
        }
    }
}
