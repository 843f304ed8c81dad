/*
 * Admin AJAX endpoint with one action. After the admin login check, "getrevieworder" asks
 * OrderService for an integer and returns it as data in TableResult JSON with code 0.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using System.Web;

namespace RENVENIX.Web.admin.ajax
{
    public class wgOrder : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        HttpContext _context;
        public void ProcessRequest(HttpContext context)
        {
            var page = new ManagePage();
            if (!page.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");
                context.Response.End();
                return;
            }
            context.Response.ContentType = "text/plain";
            this._context = context;
            // Lower-casing makes the match case-insensitive. Any other action writes an empty
            // body.
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "getrevieworder":
                    this.Info();
                    break;
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void Info()
        {
            // The integer is sent unchanged in data, with dataCount left at 0.
            int aa = new OrderService().GetReviewOrderInfo();
            var data = new TableResult { data = aa, code = 0, dataCount = 0, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 表格通用返回数据
        /// </summary>
        class TableResult
        {
            public int code { get; set; }
            public string msg { get; set; }
            public int dataCount { get; set; }
            public object data { get; set; }
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
