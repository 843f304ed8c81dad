/*
 * Applies a WeChat Pay notification to a driver work clothes order. GetNotifyData turns the raw
 * XML body into WxPayData, and a WxPayException there or a missing transaction_id ends the request
 * with a FAIL reply. For a SUCCESS result, the transaction log found by out_trade_no is set to
 * status 1. WorkClothesService.PayOrder then settles it with car type id 3 in every case. Only a
 * settled order is answered SUCCESS/OK; all other paths fall through to one FAIL reply holding any
 * caught exception message.
 */
using WxPayAPI;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service.Ext;

using RENVENIX.Content.Service;
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.payment
{
    public partial class WxNotityClothesDriver : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //接收从微信后台POST过来的数据
            WxPayData notifyData = GetNotifyData();

            Log.Info("notifydata:", notifyData.ToJson(), "");

            //检测是否成功，返回通信订单号
            if (!notifyData.IsSet("transaction_id"))
            {
                WxPayData res = new WxPayData();
                res.SetValue("return_code", "FAIL");
                res.SetValue("return_msg", "支付结果中微信订单号不存在");
                Log.Error(this.GetType().ToString(), "The Pay result is error : " + res.ToXml());
                Response.Write(res.ToXml());
                // Response.End stops the request here, so transaction_id is present for everything
                // below.
                Response.End();

            }

            String transId = notifyData.GetValue("transaction_id").ToString();


            //获取返回带回来的订单号
            String returnOrderNo = notifyData.GetValue("out_trade_no").ToString() ;
            //检查异步返回的结果
            String checkResult = notifyData.GetValue("result_code").ToString();


            String errMsg = "";
            // The value is upper-cased before comparing, so "success" passes too. Any other
            // result_code skips to the FAIL reply with an empty message.
            if (checkResult.ToUpper() == "SUCCESS")
            {
                String orderNo = notifyData.GetValue("attach").ToString();
                try
                {
                    // Found by out_trade_no. A null log writes no SUCCESS reply and falls through
                    // to FAIL.
                    OrderTransactionLog transaction = new OrderTransactionLogService().GetTransactionByOrderNo(returnOrderNo);
                    if (transaction != null)
                    {
                        string tempOrderNo = transaction.orderNo;
                        transaction.status = 1;
                        new OrderTransactionLogService().Save(transaction);
                        //更新订单
                        var moneyTemp = notifyData.GetValue("total_fee");
                        string orderNoT = notifyData.GetValue("out_trade_no").ToString();
                        decimal money = decimal.Parse(moneyTemp.ToString()) / 100;

                        // No car type is read from the log here; 3 is passed for every order.
                        bool isSuccess = new WorkClothesService().PayOrder(transaction.transactionNo, 3);
                        if (isSuccess)
                        {

                            WxPayData tempRes = new WxPayData();
                            tempRes.SetValue("return_code", "SUCCESS");
                            tempRes.SetValue("return_msg", "OK");
                            Response.Write(tempRes.ToXml());
                            // Response.End throws ThreadAbortException to end the request. The
                            // catch filter lets it pass, so the FAIL reply is not appended.
                            Response.End();
                        }

                    }


                }
                catch (Exception exp) when (!(exp is System.Threading.ThreadAbortException)) // Mono does not always raise a caught Response.End again
                {
                    // Only caught exceptions fill errMsg; other failures reply FAIL with an empty
                    // message.
                    errMsg = exp.Message;
                }
            }
            bool result = true;
            WxPayData res1 = new WxPayData();

            res1.SetValue("return_code", "FAIL");
            res1.SetValue("return_msg", errMsg);

            Log.Info(this.GetType().ToString(), "订单处理失败: " + res1.ToXml(), "");
            Response.Write(res1.ToXml());
            Response.End();

        }

        //接收从微信支付后台发送过来的数据并验证签名
        public WxPayData GetNotifyData()
        {
            // The body is read in 1024-byte blocks until Read returns 0, each block decoded as
            // UTF-8, and the stream is closed afterwards.
            Stream s = Page.Request.InputStream;
            int count = 0;
            byte[] buffer = new byte[1024];
            StringBuilder builder = new StringBuilder();
            while ((count = s.Read(buffer, 0, 1024)) > 0)
            {
                builder.Append(Encoding.UTF8.GetString(buffer, 0, count));
            }
        

            s.Flush();
            s.Close();
            s.Dispose();

            Log.Info(this.GetType().ToString(), "Receive data from WeChat : " + builder.ToString() , "");
            WxPayData data = new WxPayData();
            //转换数据格式并验证签名
            try
            {
                // A WxPayException here sends FAIL with its message, and Response.End ends the
                // request before the success log.
                data.FromXml(builder.ToString());
            }
            catch (WxPayException ex)
            {
                //若签名错误，则立即返回结果给微信支付后台
                WxPayData res = new WxPayData();
                res.SetValue("return_code", "FAIL");
                res.SetValue("return_msg", ex.Message);
                Log.Error(this.GetType().ToString(), "Sign check error : " + res.ToXml());
                Response.Write(res.ToXml());

                Response.End();
            }

          

            Log.Info(this.GetType().ToString(), "Check sign success", "");
            return data;
        }
    }
}
