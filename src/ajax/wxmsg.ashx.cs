/*
 * Admin AJAX endpoint that pages through stored Wx messages via WxService. It also has a change
 * action that sets a WorkClothes check status by order number. Both actions run only after the
 * admin login check and write TableResult JSON.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using System.Linq;
using System.Web;

namespace RENVENIX.Web.admin.ajax
{
    public class wxmsg : IHttpHandler, System.Web.SessionState.IRequiresSessionState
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
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "list":
                    this.List();
                    break;
                case "change":
                    this.Change();
                    break;
            }
        }

        /// <summary>
        /// 列表
        /// </summary>
        public void List()
        {
            int totalCount = 0;
            // Defaults to page 1 with 50 rows.
            int pageIndex = DTRequest.GetInt("page", 1);
            int pageSize = DTRequest.GetInt("limit", 50);
            var dt = new WxService().GetWxMessageList(pageIndex, pageSize, out totalCount);
            // Each message is cut down to Message, CreateDate, FromUserName, Reply and CreateTime,
            // with CreateTime formatted as yyyy-MM-dd HH:mm:ss in 24-hour time. dataCount holds
            // the service's total, not this page's size.
            var data = new TableResult { data = dt.Select(t=>new { t.Message, t.CreateDate, CreateTime = t.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"), t.FromUserName, t.Reply }).ToList(), code = 0, dataCount = totalCount, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 审核
        /// </summary>
        public void Change()
        {
            string orderNo = DTRequest.GetString("orderNo");
            int reviewStatus = DTRequest.GetInt("reviewStatus", 0);
            // The status is changed through WorkClothesService by order number. The reply is code
            // 0 with null data whatever the outcome.
            new WorkClothesService().ChangeCheckStatus(orderNo, reviewStatus);
            var data = new TableResult { data = null, code = 0, dataCount = 0, msg = "ok" };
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
