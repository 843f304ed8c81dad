/*
 * Handles Alipay's asynchronous notice for VIP or query-count purchases. Page_Load reads the form
 * through GetRequestPost and has Notify check it. When the check passes and trade_status is
 * TRADE_SUCCESS, it splits out_trade_no into an order id and a member type and loads the
 * transaction record. The record is saved with status 1, then one of two UserBusinessService
 * updates is chosen from the record's transactionNo, and finally the driver level is refreshed for
 * the member type. The reply is success or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Web.SessionState;

using RENVENIX.Common;
using RENVENIX.Common.AliPay;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.payment
{
    /// <summary>
    /// 支付宝人员VIP保证金缴纳回调处理页面
    /// </summary>
    public class AlipayNotifyUserAward : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取支付宝POST过来反馈信息
            SortedDictionary<string, string> sPara = GetRequestPost();

            // With no form fields the else branch logs the request and replies fail.
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                Notify aliNotify = new Notify();
                bool verifyResult = aliNotify.Verify(sPara, Request.Form["notify_id"], Request.Form["sign"]);
                //获取支付宝的通知返回参数，具体可参考技术文档中页面跳转同步通知参数列表(以下仅供参考)//
                //商户订单号
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + Utils.getFormParamStrs(HttpContext.Current), "");
                // The parameters are logged before this check, so rejected notices are still
                // recorded.
                if (!verifyResult)
                {
                    WxPayAPI.Log.Info(this.GetType().ToString(), "result: fail", "");
                    Response.Write("fail");
                    return;
                }
                bool isSuccess = true;
                string tradeNo = DTRequest.GetString("trade_no");
                // Upper-cased here, so the second segment reaches the services in capitals.
                string payMentNo = DTRequest.GetString("out_trade_no").ToUpper();//商户外部订单号
                string totalFee = DTRequest.GetString("total_amount");
                string tradeStatus = DTRequest.GetString("trade_status");
                if (tradeStatus == "TRADE_SUCCESS")
                {
                    try
                    {
                        // For example, "p1001_88" gives order id "P1001" and member type "88".
                        // Without an underscore, index 1 throws and the reply is fail.
                        string orderid = payMentNo.Split('_')[0];//订单号
                        string memberType = payMentNo.Split('_')[1];//VIP类型
                        var orderModel = new OrderTransactionLogService().GetTransactionByOrderNo(orderid);
                        if (orderModel != null)
                        {
                            // ordertypes and sku are copied from the record before it is saved and
                            // are passed to whichever update runs.
                            int ordertypes = orderModel.ordertypes;
                            string transctionType = orderModel.sku;
                            // The status is saved before either update, so it stays saved even if
                            // a later call throws.
                            orderModel.status = 1;//修改交易状态  
                            new OrderTransactionLogService().Save(orderModel);

                            // transactionNo comes from the stored record and is not upper-cased,
                            // so this test is case-sensitive: only the literal "cishu" selects the
                            // count update.
                            if (orderModel.transactionNo.Contains("cishu"))
                            {
                                //支付宝点查次数
                                new UserBusinessService().UpdateUserAwardSnapCount(1, tradeNo, 2, memberType, orderModel.transactionNo, int.Parse(orderModel.flag), decimal.Parse(totalFee),orderModel.cartypeIds,ordertypes, "");
                            }
                            else
                            {
                                //车主支付宝更新VIP保证金支付状态
                                new UserBusinessService().UpdateUserAwardInfoMoreVip(1, tradeNo, 2, memberType, orderModel.transactionNo.TrimEnd(','), orderModel.flag, decimal.Parse(totalFee),orderModel.cartypeIds.TrimEnd(new char[]{','}),ordertypes,transctionType);
                            }
                            //账户vip状态
                            new UserBusinessService().SetDriverLeavelInfo(memberType);
                            // success stops Alipay from resending the notice.
                            Response.Write("success");
                            WxPayAPI.Log.Info(this.GetType().ToString(), "result: success", "");
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception from splitting, parsing or the updates is answered with
                        // fail.
                        Response.Write("fail");
                    }
                }
            }
            else
            {
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + Utils.getFormParamStrs(HttpContext.Current), "");
                WxPayAPI.Log.Info(this.GetType().ToString(), "result: fail", "");
                Response.Write("fail");
            }
        }
        /// <summary>
        /// 获取支付宝POST过来反馈信息
        /// </summary>
        /// <returns></returns>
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
                // Request.Form keys are distinct and repeated values are comma-joined, so each key
                // gets one entry.
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
