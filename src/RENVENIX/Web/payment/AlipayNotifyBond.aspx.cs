/*
 * Handles Alipay's asynchronous notice for an owner's bond payment. Page_Load copies the posted
 * form through GetRequestPost and has Notify check it against notify_id and sign. Only when that
 * check passes and trade_status is TRADE_SUCCESS does it strip BOND from out_trade_no to get a
 * user id. ValidatePostInfo then decides whether this user and trade still need applying; if so,
 * the bond status is set, a log record is written and the driver level is refreshed, in that
 * order. The reply body is the plain word success or fail.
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
    /// 支付宝车主保证金缴纳回调处理页面
    /// </summary>
    public class AlipayNotifyBond : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取支付宝POST过来反馈信息
            SortedDictionary<string, string> sPara = GetRequestPost();

            // An empty form gives nothing to check, so the else branch logs the request and
            // replies fail.
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                Notify aliNotify = new Notify();
                // The whole sorted form is passed in, with notify_id and sign read again straight
                // from the form; everything after this depends on the result.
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
                // Upper-casing first lets Replace match any case. For example, "bond1024" becomes
                // "BOND1024" and then the user id "1024". Replace removes every occurrence, not
                // only a leading one.
                string userId = DTRequest.GetString("out_trade_no").ToUpper().Replace("BOND", "");//保证金-需替换，特殊处理，通过补全yyy在服务端实现
                string totalFee = DTRequest.GetString("total_amount");
                string tradeStatus = DTRequest.GetString("trade_status");
                // Only this status leads to any data change.
                if (tradeStatus == "TRADE_SUCCESS")
                {
                    try
                    {
                        // A false result skips every update but still replies success, so Alipay
                        // gets an acknowledgement for a trade that will not be applied again.
                        bool isValideUserId = ValidatePostInfo(userId, tradeNo);//处理重复返回
                        if (isValideUserId)
                        {

                            // These three updates run one after another and are not undone
                            // together here; an exception in any of them lands in the catch and
                            // the reply becomes fail.
                            new UserBusinessService().SetBondStatus(1, "已缴纳", tradeNo, 2, userId);//更改状态成功 

                            // The amount goes on as the raw total_amount string. 0 is the value
                            // this page passes in the fifth position, where the other notify pages
                            // pass 2, 4, 6 or 8.
                            new BargainLogService().BondStatusRecord(tradeNo, userId, totalFee, userId, 0, "支付宝支付");
                            //账户vip状态
                            new UserBusinessService().SetDriverLeavelInfo(userId);
                            // Writing success tells Alipay the notice was received, so it stops
                            // resending it.
                            Response.Write("success");
                            WxPayAPI.Log.Info(this.GetType().ToString(), "result: success", "");
                        }
                        else
                        {
                            Response.Write("success");
                            WxPayAPI.Log.Info(this.GetType().ToString(), "result: success", "");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from validation or the updates is answered with fail,
                        // which lets Alipay deliver the notice again.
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
        /// 校验当前缴纳信息
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bondTradeNo"></param>
        /// <returns></returns>
        private bool ValidatePostInfo(string userid, string bondTradeNo)
        {
            // Passes the stripped user id and Alipay's trade_no to a new UserBusinessService
            // instance and returns its answer unchanged.
            return new UserBusinessService().ValidaePostAccountInfo(userid, bondTradeNo);
        }

        /// <summary>
        /// 获取支付宝POST过来反馈信息
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> GetRequestPost()
        {
            int i = 0;
            // Keys come back in sorted order, and NameValueCollection keeps each field name once,
            // so Add never meets a duplicate key.
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                // Request.Form[key] joins the values of a repeated field with commas, so each key
                // holds a single string.
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
