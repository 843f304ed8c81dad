/*
 * Admin AJAX endpoint for WorkClothes order checks. After the login check it routes on the action
 * either to a paged, filtered list or to a check-status change by order number. Each result is
 * written as TableResult JSON.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using System.Web;

namespace RENVENIX.Web.admin.ajax
{
    public class workerclothes1 : IHttpHandler, System.Web.SessionState.IRequiresSessionState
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
            // Paging defaults to page 1 with 50 rows when page or limit is absent.
            int pageIndex = DTRequest.GetInt("page", 1);
            int pageSize = DTRequest.GetInt("limit", 50);
            // The orderNo parameter is held in phone and passed to OrderCheckList as the search
            // text.
            string phone = DTRequest.GetString("orderNo");
            // Defaults to -1 when no check status is sent.
            int status = DTRequest.GetInt("clothesCheckStatus",-1);
            int sort = DTRequest.GetInt("sort", 0);
            string date = DTRequest.GetString("date");
            // The service returns one page in dt and the total match count through totalCount.
            // That total goes into dataCount so the table can page over the whole set.
            var dt = new WorkClothesService().OrderCheckList(pageIndex, pageSize, phone, status, sort, date, out totalCount);
            var data = new TableResult { data = dt, code = 0, dataCount = totalCount, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 审核
        /// </summary>
        public void Change()
        {
            string orderNo = DTRequest.GetString("orderNo");
            int reviewStatus = DTRequest.GetInt("reviewStatus", 0);
            // The response is code 0 whatever ChangeCheckStatus does, and any exception it throws
            // is not caught here.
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
