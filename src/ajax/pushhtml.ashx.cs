/*
 * Serves admin-only AJAX lookups by mobile number. ProcessRequest checks the admin login, stores
 * the context in a field and dispatches on the lower-cased action parameter to one of two methods.
 * Each method fetches a record from its service by the mobile parameter and writes it as JSON,
 * wrapped in a code/msg/data envelope with code 0.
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
    public class pushhtml : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Set by ProcessRequest before any action method runs; the action methods write through
        /// it, so they depend on that order.
        /// </summary>
        private HttpContext _context;
        public void ProcessRequest(HttpContext context)
        {
            ManagePage mp = new ManagePage();
            if (!mp.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");//超时处理
                // Response.End stops the request here, so an expired session gets only the
                // redirect script and never JSON.
                context.Response.End();
            }
            context.Response.ContentType = "text/plain";
            _context = context;
            string action = DTRequest.GetString("action").ToLower();
            // An unknown or missing action matches no case and leaves the response body empty.
            switch (action)
            {
                case "bigmovelog":
                    BigMoveLog();
                    break;
                case "businesscooperation":
                    BusinessCooperation();
                    break;
       
               
            }
        }

        public void BigMoveLog()
        { 
            var result = new BigMoveLogService().Info(DTRequest.GetString("mobile"));

            InfoResult tableResult = new InfoResult()
            {
                data = result,
                code = 0,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }
        public void BusinessCooperation()
        {
            var result = new BusinessCooperationService().Info(DTRequest.GetString("mobile"));

            InfoResult tableResult = new InfoResult()
            {
                data = result,
                code = 0,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }
 

 
         

        public bool IsReusable
        {
            get
            {
                // False means a fresh handler instance per request, so _context is never shared
                // between requests.
                return false;
            }
        }
        private class InfoResult
        {
            public int code { get; set; }
            public string msg { get; set; }
            public object data { get; set; }
        }
    }
}
