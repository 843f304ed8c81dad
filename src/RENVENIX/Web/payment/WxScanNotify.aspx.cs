/*
 * Handles the payment notification that WeChat Pay posts for a scan order, and answers it with XML
 * whose return_code is SUCCESS or FAIL. GetNotifyData reads the request body and parses it with
 * WxPayData.FromXml, ending the response on a WxPayException. Page_Load then requires
 * transaction_id. When result_code is SUCCESS, it passes out_trade_no and transaction_id to
 * OrderService.PayScanOrder. Each early reply calls Response.End, which stops the page, so no
 * later reply is written after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WxPayAPI;

namespace RENVENIX.Web.payment
{
    public partial class WxScanNotify : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            WxPayData notifyData = GetNotifyData();  //接收从微信后台POST过来的数据并验证签名
            Log.Info("notifydata:", notifyData.ToJson(), "");
            // Response.End inside this branch throws, so the code below never handles a
            // notification that lacks transaction_id.
            if (!notifyData.IsSet("transaction_id"))
            {
                //若transaction_id不存在，则立即返回结果给微信支付后台
                WxPayData res = new WxPayData();
                res.SetValue("return_code", "FAIL");
                res.SetValue("return_msg", "支付结果中微信订单号不存在");
                Log.Error(this.GetType().ToString(), "The Pay result is error : " + res.ToXml());
                Response.Write(res.ToXml());
                Response.End();
            }
            string transaction_id = notifyData.GetValue("transaction_id").ToString(); ;
            string result_code = notifyData.GetValue("result_code").ToString(); ;
            string msg = "";
            // ToUpper makes the check case-insensitive, so "success" also passes. Any other value
            // skips order processing and goes straight to the FAIL reply with an empty return_msg.
            if (result_code.ToUpper() == "SUCCESS")
            {
                string out_trade_no = notifyData.GetValue("out_trade_no").ToString();
                try
                {
                    // PayScanOrder gets the merchant order number and the WeChat transaction
                    // number. A false result leaves msg empty and falls through to the FAIL reply
                    // below, while an exception puts its message into return_msg.
                    bool b= new Content.Service.OrderService().PayScanOrder(out_trade_no,transaction_id);
                    if (b)
                    {
                        WxPayData res = new WxPayData();
                        res.SetValue("return_code", "SUCCESS");
                        res.SetValue("return_msg", "OK");
                        Log.Info("订单处理成功", out_trade_no, "");
                        Response.Write(res.ToXml());
                        // Response.End raises ThreadAbortException; the catch below lets it pass,
                        // so the FAIL reply is never written after SUCCESS.
                        Response.End();
                    }
                }
                catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException)) // Mono does not always raise a caught Response.End again
                {
                    msg = ex.Message;
                }
            }
            // Reached when result_code is not SUCCESS, when PayScanOrder returns false, or when it
            // throws. msg is empty in the first two cases.
            WxPayData resFail = new WxPayData();
            resFail.SetValue("return_code", "FAIL");
            resFail.SetValue("return_msg", msg);
            Log.Info(this.GetType().ToString(), "订单处理失败: " + resFail.ToXml(), "");
            Response.Write(resFail.ToXml());
            Response.End();
        }

        //接收从微信支付后台发送过来的数据并验证签名
        public WxPayData GetNotifyData()
        {
            Stream s = this.Page.Request.InputStream;
            int count = 0;
            byte[] buffer = new byte[1024];
            StringBuilder builder = new StringBuilder();
            // Reads the whole request body in 1024-byte chunks until Read returns 0, decoding each
            // chunk as UTF-8 and appending it to the builder.
            while ((count = s.Read(buffer, 0, 1024)) > 0)
            {
                builder.Append(Encoding.UTF8.GetString(buffer, 0, count));
            }
            s.Flush();
            s.Close();
            s.Dispose();
            Log.Info(this.GetType().ToString(), "Receive data from WeChat : " + builder.ToString(), "");
            //转换数据格式并验证签名
            WxPayData data = new WxPayData();
            try
            {
                // FromXml fills data from the posted XML. The catch below treats a WxPayException
                // thrown here as a signature failure.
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
                // Ending the response here stops the request, so the success log and the return
                // below run only when FromXml did not throw.
                Response.End();
            }

            Log.Info(this.GetType().ToString(), "Check sign success", "");
            return data;
        }
    }
}
