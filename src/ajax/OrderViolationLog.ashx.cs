/*
 * Admin AJAX handler for order violation records. After the admin login check, "list" passes
 * paging and filter values to VirtualMobileALiService.ViolationList, and "change" asks the same
 * service to clear one record. Both reply with a TableResult serialized as JSON, and other actions
 * write nothing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.SS.Formula.Functions;
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Conf;
using RENVENIX.Content.FieldType;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common.Qusay;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.Functions;
using RENVENIX.Content.ResponseModel;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.PriceService;

namespace RENVENIX.Web.admin.ajax
{
    public class OrderViolationLog : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// ProcessRequest stores the context here, and List and Change write their replies through
        /// it.
        /// </summary>
        private HttpContext _context;
        public void ProcessRequest(HttpContext context)
        {
            ManagePage mp = new ManagePage();
            // Without an admin login, the client is redirected and Response.End stops the request
            // before any action.
            if (!mp.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");//超时处理
                context.Response.End();
            }
            context.Response.ContentType = "text/plain";
            _context = context;
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "list":
                    List();
                    break;
                 
                case "change":
                    Change();
                    break;
            }
        }

        public void List()
        {
            int count;
            // Page defaults to 1 and limit to 50 when the request omits them. The filter strings
            // are passed through as given, and the total count comes back through the out
            // parameter.
            var result = new VirtualMobileALiService().ViolationList(DTRequest.GetInt("page",1),
                DTRequest.GetInt("limit",50) , DTRequest.GetString("searchKwd"), DTRequest.GetString("handleStatus"), 
                DTRequest.GetString("orderCancelStatus"), out count);

            TableResult tableResult = new TableResult()
            {
                data = result,
                code = 0,
                dataCount = count,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }

        public void Change() {

           // The vid and a fixed note text go to the service, whose bool result drives the reply.
           var result = new VirtualMobileALiService().ChangeViolation(DTRequest.GetString("vid"),"人工消除记录");
            TableResult tableResult = new TableResult()
            {
                data = null,
                code = result ? 0:500,
                dataCount = 0,
                msg = result ? "操作成功" : "操作失败",
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }
 

        /// <summary>
        /// False means one instance per request, as required by the _context field.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Reply shape: code, msg, dataCount for List's total, and data for rows or null.
        /// </summary>
        private class TableResult
        {
            public int code { get; set; }
            public string msg { get; set; }
            public int dataCount { get; set; }
            public object data { get; set; }
        }
    }
}
