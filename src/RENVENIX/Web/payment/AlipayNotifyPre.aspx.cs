/*
 * Handles the Alipay asynchronous notification for deposit payments, following the same path as
 * the order notification. Posted form fields are gathered into a sorted dictionary and checked by
 * Notify.Verify; an empty form or failed check gets "fail". For TRADE_FINISHED or TRADE_SUCCESS
 * the transaction record found by the upper-cased out_trade_no is amount-checked, marked status 1
 * and saved, and supplies both the order number and a flag. The flag chooses between
 * PayPreOrderOnAnyTime and PayPreOrder, and "success" is written when the chosen call returns
 * true.
 */
using System;
using System.Collections.Generic;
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
    /// 支付宝地址页面预付定金处理页面
    /// </summary>
    public class AlipayNotifyPre : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取支付宝POST过来反馈信息
            SortedDictionary<string, string> sPara = GetRequestPost();

            // With no form fields the else branch logs the request and answers "fail" without
            // verification.
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                Notify aliNotify = new Notify();
                bool verifyResult = aliNotify.Verify(sPara, Request.Form["notify_id"], Request.Form["sign"]);
                //获取支付宝的通知返回参数，具体可参考技术文档中页面跳转同步通知参数列表(以下仅供参考)//
                //商户订单号
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + Utils.getFormParamStrs(HttpContext.Current), "");
                // Parameters were logged just above, so a notification that fails verification
                // still appears in the log.
                if (!verifyResult)
                {
                    WxPayAPI.Log.Info(this.GetType().ToString(), "result: fail", "");
                    Response.Write("fail");
                    return;
                }
                bool isSuccess = true;
                string tradeNo = DTRequest.GetString("trade_no");
                // The posted merchant number is upper-cased before the transaction lookup.
                string out_trade_no = DTRequest.GetString("out_trade_no").ToUpper();
                string totalFee = DTRequest.GetString("total_fee");
                string tradeStatus = DTRequest.GetString("trade_status");
                // Notifications with any other status write nothing and change nothing.
                if (tradeStatus == "TRADE_FINISHED" || tradeStatus == "TRADE_SUCCESS")
                {
                    try
                    {
                        // The flag stays empty when no transaction record exists, which sends the
                        // payment to PayPreOrder.
                        string flag = "";
                        var t = new OrderTransactionLogService().GetTransaction(out_trade_no);
                        // Example: a record holding payAmount 50.00 and a posted total_fee of
                        // "500.00" answers "fail" before anything is saved; a missing record or
                        // null payAmount skips this check.
                        if (t?.payAmount != null && t.payAmount != decimal.Parse(totalFee))
                        {
                            Response.Write("fail");
                            return;
                        }
                        if (t != null)
                        {
                            // The record's orderNo, when set, replaces the posted number for the
                            // payment call.
                            out_trade_no = t.orderNo??out_trade_no;// 这里是订单ID
                            flag = t.flag;
                            t.status = 1;
                            new OrderTransactionLogService().Save(t);
                        }
                        // A record flagged "alipaypre" is paid through PayPreOrderOnAnyTime, any
                        // other through PayPreOrder; both receive 2 and the Alipay trade number.
                        if (flag == "alipaypre")
                        {
                            if (new OrderService().PayPreOrderOnAnyTime(out_trade_no, 2, tradeNo))
                            {  
                                
                                Response.Write("success");
                            }
                        }
                        else
                        {
                            if (new OrderService().PayPreOrder(out_trade_no, 2, tradeNo))
                            {  
                                
                                Response.Write("success");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures in the lookup, amount parse, save or payment call all answer
                        // "fail".
                        Response.Write("fail");
                    }
                }
            }
            else
            {
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + Utils.getFormParamStrs(HttpContext.Current), "");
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
                // Request.Form joins values of a repeated field name with commas, and AllKeys
                // lists that name only once.
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
