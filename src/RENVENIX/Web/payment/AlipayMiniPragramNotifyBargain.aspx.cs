/*
 * Receives Alipay payment callbacks for bargain orders placed from the mini program. Posted fields
 * are gathered into a sorted dictionary and verified with notify_id and sign. For a verified
 * finished or successful trade, the amount is checked against the transaction log, the log is
 * marked paid, and PayOrderBargain settles the order. The reply body is success or fail. It stays
 * empty when the status does not qualify or settlement returns false.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.payment
{
    public class AlipayMiniProgramPayNotityBargain : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no posted fields is treated as no callback: it is logged and answered
            // with fail.
            SortedDictionary<string, string> sArray = GetRequestPost();
            if (sArray.Count > 0)//判断是否有带返回参数
            {
                RENVENIX.Common.AliPay.Notify aliNotify = new RENVENIX.Common.AliPay.Notify();
                bool verifyResult = aliNotify.Verify(sArray, Request.Form["notify_id"], Request.Form["sign"]);

                // This log line runs after verification but before its result is checked, so
                // accepted and rejected callbacks are both recorded.
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + RENVENIX.Common.Utils.getFormParamStrs(System.Web.HttpContext.Current), "");
                if (!verifyResult)
                {
                    Response.Write("fail");
                    return;
                }
                bool result = true;
                string tradeNo = RENVENIX.Common.DTRequest.GetString("trade_no");//支付宝
                // Order numbers are looked up in upper case.
                string outTradeNo = RENVENIX.Common.DTRequest.GetString("out_trade_no").ToUpper();//内部单号
                string totalFee = RENVENIX.Common.DTRequest.GetString("total_fee");

                string tradeStatus = RENVENIX.Common.DTRequest.GetString("trade_status");
                //只返回TRADE_SUCCESS或TRADE_FINISHED的时候才做业务处理                      
                if (tradeStatus == "TRADE_FINISHED" || tradeStatus == "TRADE_SUCCESS")
                {
                    try
                    {
                        var transactionService = new RENVENIX.Content.Service.OrderTransactionLogService();
                        //流水
                        var transaction = transactionService.GetTransaction(outTradeNo);
                        // For example, a stored payAmount of 50.00 with total_fee "50" passes,
                        // while "49.90" answers fail. If there is no log, or the log has no
                        // amount, the check is skipped.
                        if (transaction?.payAmount != null && transaction.payAmount != decimal.Parse(totalFee))
                        {
                            Response.Write("fail");
                            return;
                        }
                        if (transaction != null)
                        {
                            // The log's orderNo, when present, becomes the number handed to
                            // PayOrderBargain. Status 1 is saved first, so the log reads as paid
                            // even if settlement fails afterwards.
                            outTradeNo = transaction.orderNo ?? outTradeNo;

                            transaction.status = 1;
                            transactionService.Save(transaction);
                        }

                        // The call gets the literal 2 and the Alipay trade number. A false result
                        // leaves the reply empty.
                        var result_temp = new RENVENIX.Content.Service.OrderService().PayOrderBargain(outTradeNo, 2, tradeNo);

                        if (result_temp)
                        {
                            Response.Write("success");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Parse errors and exceptions from either service both end here as fail.
                        Response.Write("fail");
                    }
                }
            }
            else//没收到动态请求
            {
                WxPayAPI.Log.Info(this.GetType().ToString(), "param " + RENVENIX.Common.Utils.getFormParamStrs(System.Web.HttpContext.Current), "");
                Response.Write("fail");
            }
        }
        /// <summary>
        /// Builds the sorted field map that Page_Load verifies. Repeated fields come through with
        /// comma-joined values, and an empty form yields an empty map.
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
