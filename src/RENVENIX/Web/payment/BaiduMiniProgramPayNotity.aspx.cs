/*
 * Applies a Baidu mini program payment callback to an ordinary order. Posted fields are gathered
 * into a key-sorted dictionary and checked against rsaSign, and a verified status "2" callback
 * sets the matching transaction log to status 1. Settlement then goes to one of five OrderService
 * calls, each passed 5 and the Baidu orderId. The call is chosen first by the log's flag and then
 * by the order's type and state. Success is acknowledged with a serialized NotiflyData; an empty
 * form, a failed check or any exception gets plain "fail". The NotiflyData and Data reply shapes
 * used by both Baidu callback pages are declared here.
 */
using WxPayAPI;
using Newtonsoft.Json;
using RENVENIX.Common;
using RENVENIX.Common.BaiduMiniProgram;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Script.Serialization;

namespace RENVENIX.Web.payment
{
    public partial class BaiduMiniProgramPayNotity : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SortedDictionary<string, string> sArray = GetRequestPost();
            if (sArray.Count > 0)
            {
                BaiduMiniProgramPayHelper TenpayHelper = new BaiduMiniProgramPayHelper();


                bool verify_result = TenpayHelper.verify(sArray, Request.Form["rsaSign"]);

                // Logged before the check, so rejected callbacks are recorded as well.
                Log.Info(this.GetType().ToString(), "param " + Utils.getFormParamStrs(HttpContext.Current), "");

                if (!verify_result)
                {
                    Response.Write("fail");
                    Response.End();
                    return;
                }

                bool result = true;


                string dealId = DTRequest.GetString("orderId"); //百度支付订单号
                // The value is upper-cased and used whole as the lookup key, with no underscore
                // split.
                string out_trade_no = DTRequest.GetString("tpOrderId").ToUpper();//此次交易号
                string total_fee = DTRequest.GetString("payMoney");     //支付金额 单位 分
                string pay_status = DTRequest.GetString("status");      //状态 2 支付成功 
                string msg = DTRequest.GetString("msg");                //消息 

                // Any other status value leaves the response body empty.
                if (pay_status == "2")
                {


                    //更新OrderTransactionLog的状态
                    try
                    {

                        OrderTransactionLog transaction = new OrderTransactionLogService().GetTransaction(out_trade_no);
                        if (transaction != null)
                        {
                            // The log's orderNo, when set, becomes the key for GetOrderInfo and
                            // for every settlement call below.
                            out_trade_no = transaction.orderNo ?? out_trade_no;
                            transaction.status = 1;
                            new OrderTransactionLogService().Save(transaction);
                        }

                        // Only the fallback branches read this order. If it is null there, reading
                        // OrderTypes throws and the catch replies "fail".
                        Order thisOrder = new OrderService().GetOrderInfo(out_trade_no);


                        //更新会话订单状态 平台收益

                        if (transaction != null && transaction.flag == "bargain")
                        {
                            // Flag checks come before any order-type check, so a "bargain" or
                            // "bdpre" log is settled that way whatever the order's type. A null
                            // log skips both checks.
                            bool isSuccess = new OrderService().PayOrderBargain(out_trade_no, 5, dealId);
                            // In every branch a false result writes no body, so only a settled
                            // order produces the JSON acknowledgement.
                            if (isSuccess)
                            {
                                NotiflyData tempNoti = new NotiflyData() { errno = 0, msg = "success", data = new Data() { isConsumed = 2 } };
                                String finalTemp = StringExt.ToJson(tempNoti);
                                Log.Info(this.GetType().ToString(), "Send info final temp " + finalTemp, "");
                                Response.Write(finalTemp);
                            }
                        }
                        else if (transaction != null && transaction.flag == "bdpre")
                        {
                            bool isSuccess = new OrderService().PayPreOrderOnAnyTime(out_trade_no, 5, dealId);
                            if (isSuccess)
                            {
                                NotiflyData tempNoti = new NotiflyData() { errno = 0, msg = "success", data = new Data() { isConsumed = 2 } };
                                String finalTemp = StringExt.ToJson(tempNoti);
                                Log.Info(this.GetType().ToString(), "Send info final temp " + finalTemp, "");
                                Response.Write(finalTemp);
                            }
                        }
                        else
                        {
                            // Example: a log with no matching flag and an order with OrderTypes 3
                            // go to PayWorkerOrder, whatever isPay and status hold.
                            if (thisOrder.OrderTypes == 3)
                            {
                                bool isSuccess = new OrderService().PayWorkerOrder(out_trade_no, 5, dealId);
                                if (isSuccess)
                                {
                                    NotiflyData tempNoti = new NotiflyData() { errno = 0, msg = "success", data = new Data() { isConsumed = 2 } };
                                    String finalTemp = StringExt.ToJson(tempNoti);
                                    Log.Info(this.GetType().ToString(), "Send info final temp " + finalTemp, "");
                                    Response.Write(finalTemp);
                                }
                            }
                            else
                            {
                                // Type 2 goes to PayPreOrder only while isPay and status are both
                                // 0. A type 2 order with isPay 1 falls through to PayOrder, as
                                // does any other type.
                                if (thisOrder.OrderTypes == 2 && thisOrder.isPay == 0 && thisOrder.status == 0)
                                {
                                    bool isSuccess = new OrderService().PayPreOrder(out_trade_no, 5, dealId);
                                    if (isSuccess)
                                    {
                                        NotiflyData tempNoti = new NotiflyData() { errno = 0, msg = "success", data = new Data() { isConsumed = 2 } };
                                        String finalTemp = StringExt.ToJson(tempNoti);
                                        Log.Info(this.GetType().ToString(), "Send info final temp " + finalTemp, "");
                                        Response.Write(finalTemp);
                                    }
                                }
                                else
                                {
                                    bool isSuccess = new OrderService().PayOrder(out_trade_no, 5, dealId);
                                    if (isSuccess)
                                    {
                                        NotiflyData tempNoti = new NotiflyData() { errno = 0, msg = "success", data = new Data() { isConsumed = 2 } };
                                        String finalTemp = StringExt.ToJson(tempNoti);
                                        Log.Info(this.GetType().ToString(), "Send info final temp " + finalTemp, "");
                                        Response.Write(finalTemp);
                                    }
                                }
                            }

                        }

                    }
                    catch (Exception)
                    {
                        // Any exception from the lookup, the save or the settlement is answered
                        // with plain "fail".
                        Response.Write("fail");
                        Response.End();
                    }


                }

            }
            else
            {
                // With no form fields, the query string is logged instead before replying "fail".
                Log.Info(this.GetType().ToString(), "param " + Utils.getUrlParamStrs(HttpContext.Current), "");
                Response.Write("fail");
                Response.End();
            }
        }

        /// <summary>
        /// Copies each posted field into a dictionary ordered by key, for verify. A field posted
        /// more than once arrives as one comma-joined value from the NameValueCollection indexer.
        /// </summary>
        public SortedDictionary<string, string> GetRequestPost()
        {
            int i = 0;
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {

                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);

            }
            return sArray;

        }
    }

    /// <summary>
    /// Reply body that both Baidu callback pages serialize on success; every shown reply uses errno
    /// 0 and msg "success".
    /// </summary>
    public class NotiflyData
    {
        public int errno { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// Typed as object, so the payload (a Data instance in every shown reply) is serialized
        /// with its own fields.
        /// </summary>
        public object data { get; set; }
    }


    /// <summary>
    /// Payload placed in NotiflyData.data; every shown reply sets isConsumed to 2.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// 2  seller是否已消耗 填2即可
        /// </summary>
        public int isConsumed { get; set; }
    }
}
