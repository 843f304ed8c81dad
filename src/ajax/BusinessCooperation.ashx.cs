/*
 * Admin AJAX endpoint for BusinessCooperation records, reached only after an admin login check.
 * The action parameter picks List or Handle. List combines optional mobile, handled-status and
 * type filters into one WHERE clause and uses it for both the total count and a newest-first page.
 * It then marks whether each row's mobile belongs to a UserWorker or UserBusiness tel. Handle sets
 * the handled flag and result text on one record. Both reply with a TableResult serialized as
 * JSON, and an unknown action leaves the body empty.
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
using System.Linq;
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
    public class BusinessCooperation : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Holds the request context that ProcessRequest stores, so List and Handle can write the
        /// reply.
        /// </summary>
        private HttpContext _context;
        public void ProcessRequest(HttpContext context)
        {
            ManagePage mp = new ManagePage();
            // Failed login check: a script moves the parent frame to the login page, and
            // Response.End ends the request so no action runs.
            if (!mp.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");//超时处理
                context.Response.End();
            }
            context.Response.ContentType = "text/plain";
            _context = context;
            // Matching is done on the lowercased value, so "LIST" and "list" both reach List.
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "list":
                    List();
                    break;
                case "handle":
                    Handle();
                    break;
            }
        }

        public void List()
        {

            // Both values come from the query string and page counts from 1. For example, page 2
            // with limit 10 skips 10 rows and returns the next 10.
            int pageIndex = DTRequest.GetQueryInt("page");//当前页码
            int pageSize = DTRequest.GetQueryInt("limit");//当前页数量
            string searchKwd = DTRequest.GetQueryString("searchKwd");
            string handleStatus = DTRequest.GetQueryString("handleStatus");
            string selType = DTRequest.GetQueryString("selType");

            List<string> SqlList = new List<string>();
            // Starting with 1=1 lets each later condition be added with " and ", and the query
            // stays valid when no filter is given.
            SqlList.Add("1=1");

            if (!string.IsNullOrWhiteSpace(searchKwd))
            {
                SqlList.Add("Mobile=@Mobile");
            }
            if (!string.IsNullOrWhiteSpace(handleStatus))
            {
                // This table's column is IsHandler, not IsHandle, and the parameter name must
                // match it.
                SqlList.Add("IsHandler=@IsHandler");
            }
            if (!string.IsNullOrWhiteSpace(selType))
            {
                // The type filter is compared as the raw query string. An empty selType adds no
                // condition.
                SqlList.Add("Type=@Type");
            }

            var sqlwhere = string.Join(" and ", SqlList);

            // bool.Parse accepts only "true" or "false" in any letter case, so any other non-blank
            // handleStatus throws. When it is blank, false is passed but unused because no clause
            // refers to it.
            int count = DbHelper.CurrentDb.ExecuteScalar<int>("select count(*) from [BusinessCooperation] where " + sqlwhere,
                                                               new { Mobile = searchKwd, IsHandler = !string.IsNullOrWhiteSpace(handleStatus) ? bool.Parse(handleStatus) : false, Type= selType });
            List<RENVENIX.Content.Model.BusinessCooperation> list = DbHelper.CurrentDb.Fetch<RENVENIX.Content.Model.BusinessCooperation>("select * from [BusinessCooperation] where " + sqlwhere + " order by createTime desc Offset @Start Rows Fetch First @Limit Rows Only",
                                                            new { Start = (pageIndex - 1) * pageSize, Limit = pageSize, Mobile = searchKwd, IsHandler = !string.IsNullOrWhiteSpace(handleStatus) ? bool.Parse(handleStatus) : false, Type = selType });



            var mobileList = list.Select(t => t.Mobile).ToList();
            // Both lookups use the tels of the current page only, giving two queries per page
            // whatever the number of rows.
            var workerList = DbHelper.CurrentDb.Fetch<string>("select tel from UserWorker where tel in (@tels)", new { tels = mobileList });
            var businessList = DbHelper.CurrentDb.Fetch<string>("select tel from UserBusiness where tel in (@tels)", new { tels = mobileList });

            // Contains compares the mobile exactly, so a tel stored with a different format does
            // not raise IsWorker or IsBusiness.
            var result = list.Select(t => new
            {
                t.Id,
                t.Mobile,
                t.Name,
                t.IsHandler,
                t.HandlerResult,
                t.City,
                t.Type,
           
                t.Content,
                CreateTime = t.CreateTime.ToString("yyyy-MM-dd HH:mm"),
                IsWorker = workerList.Contains(t.Mobile),
                IsBusiness = businessList.Contains(t.Mobile),
            }).ToList();



            TableResult tableResult = new TableResult()
            {
                data = result,
                code = 0,
                dataCount = count,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));

        }


        public void Handle()
        {
            int id = DTRequest.GetFormIntValue("id");
            string handleResult = DTRequest.GetFormString("result");

            // The id must match an existing record, whose fetched entity is updated and saved
            // back.
            var t = DbHelper.CurrentDb.FirstOrDefault<RENVENIX.Content.Model.BusinessCooperation>("select * from BusinessCooperation where id=@id", new {id = id });

            t.IsHandler = true;
            // Both the flag and the result are written by the single Save below.
            t.HandlerResult = handleResult;

            DbHelper.CurrentDb.Save(t);



            TableResult tableResult = new TableResult()
            {
                data = null,
                code = 0,
                dataCount = 0,
                msg = "ok"
            };
            _context.Response.Write(StringExt.ToJson(tableResult));
        }
        /// <summary>
        /// False means a fresh handler for every request, which the per-request _context field
        /// depends on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Reply shape shared by both actions: code 0 for success, dataCount for the unpaged total,
        /// and data for rows or null.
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
