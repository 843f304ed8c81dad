/*
 * Hooks into the ASP.NET application pipeline to HTML-escape Web API action arguments and to log
 * each request together with its captured response body. Application_Start swaps in
 * XssActionInvoker, which rewrites string and RENVENIX model arguments before the action runs.
 * Application_BeginRequest answers CORS preflight requests with 204. It then stores a started
 * RequestService and an OutputFilterStream wrapping the response filter in HttpContext.Items.
 * Application_EndRequest reads both back by key, passes the captured body to the service's End,
 * and clears Items.
 */
using System;
using System.Web.Http;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using System.Web.SessionState;
using System.Web;
using System.Web.Http.Controllers;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace RENVENIX.Web
{
    public class Global : System.Web.HttpApplication, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Replaces Web API's default invoker, so every action call passes through the escaping
        /// below before the base class runs the action.
        /// </summary>
        public class XssActionInvoker : ApiControllerActionInvoker
        {
            public override Task<HttpResponseMessage> InvokeActionAsync(HttpActionContext filterContext, CancellationToken cancellationToken)
            {
                // Changed values are collected here and written back after the loop, because
                // assigning into ActionArguments while enumerating it would throw
                // InvalidOperationException.
                Dictionary<string, object> arrNewValue = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> entry in filterContext.ActionArguments)//这里可data传入DTO的list，表单不行。model无法赋值
                {
                    // A null argument makes GetType throw here. The empty catch skips it, as it
                    // does any model whose JSON round trip fails, and those arguments stay
                    // unchanged.
                    try
                    {
                        if (entry.Value.GetType() == typeof(string))
                        {
                            string obj = entry.Value as string;
                            // Null, empty or whitespace-only strings are left as they are; any
                            // other string is HTML-encoded, so "<b>" reaches the action as
                            // "&lt;b&gt;".
                            if (!string.IsNullOrWhiteSpace(obj))
                            {
                                obj = HttpUtility.HtmlEncode(obj);
                                arrNewValue.Add(entry.Key, obj);
                            }
                        }
                        else if (entry.Value.GetType().ToString().StartsWith("RENVENIX."))
                        {
                            string orgstr = JsonConvert.SerializeObject(entry.Value);
                            orgstr = orgstr.Replace("<", "&lt;");
                            orgstr = orgstr.Replace(">", "&gt;");
                            arrNewValue.Add(entry.Key, JsonConvert.DeserializeObject(orgstr, entry.Value.GetType()));
                        }
                    }
                    catch { }//这边二级类型无法序列化
                }
                foreach (KeyValuePair<string, object> entry in arrNewValue)
                {
                    filterContext.ActionArguments[entry.Key] = entry.Value;
                }
                return base.InvokeActionAsync(filterContext, cancellationToken);
            }
        }

        protected void Application_Start()
        {
            //参数进行哦转义
            GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpActionInvoker), new XssActionInvoker());
        }

        protected void Application_BeginRequest()
        {
            // A browser preflight (OPTIONS with an Origin header) gets an empty 204. Response.End
            // stops the request here, so no log service or filter is stored, and the lookups in
            // Application_EndRequest fail inside its try.
            if (Request.Headers.AllKeys.Contains("Origin") && Request.HttpMethod == "OPTIONS")
            {
                Response.StatusCode = 204;
                Response.End();
            }
            RequestService service = new RequestService();
            HttpContext.Current.Items.Add("_LogService", service);
            service.Start();


            //拦截响应流  
            //捕获响应流  
            var response = HttpContext.Current.Response;
            // Wrapping the existing Response.Filter chains it. The wrapper is stored under
            // "filter" so that Application_EndRequest can call ReadStream on it.
            OutputFilterStream filter = new OutputFilterStream(response.Filter);
            response.Filter = filter;
            HttpContext.Current.Items.Add("filter", filter);
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {
            try
            {
                string response = string.Empty;
                // When Items holds a non-blank value under "ReFund", a fixed refusal text is
                // logged instead of the captured body.
                string reFund = HttpContext.Current.Items["ReFund"]?.ToString();
                if (!string.IsNullOrWhiteSpace(reFund))
                {
                    response = "拒绝服务";
                }
                else
                {
                    response = (HttpContext.Current.Items["filter"] as OutputFilterStream).ReadStream();
                }
                RequestService service = HttpContext.Current.Items["_LogService"] as RequestService;
                // The `as` casts yield null when nothing of that type is stored under the key; any
                // exception in this block is swallowed.
                System.Diagnostics.Stopwatch sw = HttpContext.Current.Items["sw"] as System.Diagnostics.Stopwatch;
                service.End(sw, response);
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Clearing Items drops the references to the log service and the filter stored for
                // this request.
                HttpContext.Current.Items.Clear();
            }
            catch (Exception ex)
            {
                GC.SuppressFinalize(this);
                GC.Collect();
            }
        }


        protected void Application_Start(object sender, EventArgs e)
        {
            // Delegates to the parameterless overload, so both signatures install the same
            // invoker.
            Application_Start();
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 在应用程序发生未处理错误时发生
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
            }
            catch
            {
            }
        }



        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
