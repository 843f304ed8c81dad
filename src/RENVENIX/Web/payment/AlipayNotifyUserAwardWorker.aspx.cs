/*
 * Handles Alipay's notification for a user's award payment to a worker. Verified TRADE_SUCCESS
 * notifications split out_trade_no into an order-number prefix and an award record id. The prefix
 * finds the payment log entry, which is marked paid and saved before UserWorkerService applies the
 * payment. The entry's transactionNo decides between a count-based update and an award-info
 * update. Either path gets Alipay's trade_no, the award record id and the paid total_amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.payment
{
    public class AlipayNotifyUserAwardWorker : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SortedDictionary<string, string> sArray = GetRequestPost();
            if (sArray.Count > 0)//判断是否有带返回参数
            {
                RENVENIX.Common.AliPay.Notify aliNotify = new RENVENIX.Common.AliPay.Notify();
                bool verifyResult = aliNotify.Verify(sArray, Request.Form["notify_id"], Request.Form["sign"]);

                // Logged before the verification result is checked, so rejected notifications are
                // still recorded.
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + RENVENIX.Common.Utils.getFormParamStrs(System.Web.HttpContext.Current), "");
                if (!verifyResult)
                {
                    Response.Write("fail");
                    return;
                }
                bool result = true;
                string tradeNo = RENVENIX.Common.DTRequest.GetString("trade_no");//支付宝
                // The whole value is upper-cased, so for the sample above the award record id
                // after '_' reaches UserWorkerService in upper case.
                string outTradeNo = RENVENIX.Common.DTRequest.GetString("out_trade_no").ToUpper();//内部单号
                string totalFee = RENVENIX.Common.DTRequest.GetString("total_amount");

                string tradeStatus = RENVENIX.Common.DTRequest.GetString("trade_status");
                if (tradeStatus == "TRADE_SUCCESS")
                {
                    try
                    {
                        //将支付宝/微信定单号存到付款流水表
                        // awardRecord09271a97fe5445addc27370401706c0a_09271a97fe5445addc27370401706c0a
                        var ss = outTradeNo.Split('_')[0];
                        var awardRecordId = outTradeNo.Split('_')[1];

                        var transactionService = new RENVENIX.Content.Service.OrderTransactionLogService();
                        //流水
                        var transaction = transactionService.GetTransactionByOrderNo(ss);
                        if (transaction != null)
                        {
                            transaction.status = 1;

                            // Saved as paid before either update call, so an exception there
                            // leaves the entry at status 1 while the reply is "fail".
                            transactionService.Save(transaction);

                            // transactionNo is not upper-cased, so this is a case-sensitive match
                            // on "cishu". That branch parses flag as an int count, while the other
                            // passes flag unchanged as text.
                            if (transaction.transactionNo.Contains("cishu"))
                            {
                                // 次数支付宝回调
                                new RENVENIX.Content.Service.UserWorkerService().UpdateUserAwardSnapCount(1, tradeNo, 2, awardRecordId, transaction.transactionNo, int.Parse(transaction.flag), decimal.Parse(totalFee));

                            }
                            else
                            {
                                new RENVENIX.Content.Service.UserWorkerService().UpdateUserAwardInfo(1, tradeNo, 2, awardRecordId, transaction.transactionNo, transaction.flag, decimal.Parse(totalFee));
                            }
                            // Written only when a log entry was found; if none matches, the body
                            // stays empty.
                            Response.Write("success");
                            WxPayAPI.Log.Info(this.GetType().ToString(), "result: success", "");
                        }
                    }
                    catch (Exception ex)
                    {
                        Response.Write("fail");
                    }
                }
            }
            else//没收到动态请求
            {
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + RENVENIX.Common.Utils.getFormParamStrs(System.Web.HttpContext.Current), "");
                WxPayAPI.Log.Info(this.GetType().ToString(), "result: fail", "");
                Response.Write("fail");
            }  
        }
        /// <summary>
        /// Gathers every posted form field into a dictionary sorted by key, which is the set Verify
        /// checks.
        /// </summary>
        public SortedDictionary<string, string> GetRequestPost()
        {
            int i = 0; SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            System.Collections.Specialized.NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;     // 获取动态请求参数的集合。   

            // Get names of all forms into a string array.     
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++) // 使用循环来组成请求参数数组。        
            {
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
