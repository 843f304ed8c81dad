/*
 * Serves an admin AJAX endpoint for the WorkClothes catalogue. ProcessRequest checks the admin
 * login, stores the context and routes on the action parameter to list, add, edit, delete or
 * single-item lookup. Each action calls a fresh WorkClothesService, wraps the result in the nested
 * TableResult and writes it as JSON through the stored context. A caller without an admin login
 * gets only a script that sends the parent frame to the login page.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using System.Linq;
using System.Web;

namespace RENVENIX.Web.admin.ajax
{
    public class gf : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// ProcessRequest sets this before any action runs, and the action methods write through
        /// it, so calling one directly leaves it null. IsReusable is false, so each request gets
        /// its own instance.
        /// </summary>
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
            // The action is lower-cased, so "List" and "LIST" both match. An action that matches
            // no case writes nothing, and the body stays empty.
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "list":
                    this.List();
                    break;
                case "add":
                    this.Add();
                    break;
                case "edit":
                    this.Edit();
                    break;
                case "del":
                    this.Del();
                    break;
                case "info":
                    this.Info();
                    break;
            }
        }

        /// <summary>
        /// 列表
        /// </summary>
        public void List()
        {
            var dt = new WorkClothesService().ManageList();
            // Each row is copied with Name, InfoImageList and SkuList HTML-encoded, so a name like
            // <b>A</b> goes out as &lt;b&gt;A&lt;/b&gt;. The other fields pass through unchanged.
            dt = dt.Select(t=>new WorkClothes {
                DiscountPrice = t.DiscountPrice,
                IsDelete = t.IsDelete,
                CoverImage = t.CoverImage,
                Id = t.Id,
                InfoImageList = HttpUtility.HtmlEncode(t.InfoImageList),
                IsEnable = t.IsEnable,
                Name = HttpUtility.HtmlEncode(t.Name),
                OneUserMaxBuyCount=t.OneUserMaxBuyCount,
                OriginalPrice = t.OriginalPrice,
                SkuList = HttpUtility.HtmlEncode(t.SkuList),
                Sort=t.Sort
            }).ToList();
            var data = new TableResult { data = dt, code = 0, dataCount = dt.Count, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 添加
        /// </summary>
        public void Add()
        {
            // decimal.Parse and bool.Parse throw when their field is missing or malformed, and
            // nothing here catches that. IsEnable must be "true" or "false" in any letter case, so
            // "1" fails. OneUserMaxBuyCount defaults to 1.
            WorkClothes model = new WorkClothes()
            {
                Name = DTRequest.GetString("Name"),
                CoverImage = DTRequest.GetString("CoverImage"),
                InfoImageList = DTRequest.GetString("InfoImageList"),
                OriginalPrice = decimal.Parse(DTRequest.GetString("OriginalPrice")),
                DiscountPrice = decimal.Parse(DTRequest.GetString("DiscountPrice")),
                SkuList = DTRequest.GetString("SkuList"),
                OneUserMaxBuyCount = DTRequest.GetInt("OneUserMaxBuyCount", 1),
                Sort = DTRequest.GetInt("Sort", 0),
                IsDelete = false,
                IsEnable = bool.Parse(DTRequest.GetString("IsEnable")),
            };

            var add = new WorkClothesService().ManageAdd(model);
            // code is 0 on success and 500 otherwise, while msg stays "ok" either way, so callers
            // must check code.
            var data = new TableResult { data = add, code = add ? 0 : 500, dataCount = 0, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Edit()
        {
            // Unlike Add, this does not read CoverImage or InfoImageList from the request. The row
            // is picked by the lowercase "id" parameter, which defaults to 0.
            WorkClothes model = new WorkClothes()
            {
                Name = DTRequest.GetString("Name"),
                OriginalPrice = decimal.Parse(DTRequest.GetString("OriginalPrice")),
                DiscountPrice = decimal.Parse(DTRequest.GetString("DiscountPrice")),
                SkuList = DTRequest.GetString("SkuList"),
                OneUserMaxBuyCount = DTRequest.GetInt("OneUserMaxBuyCount", 1),
                Sort = DTRequest.GetInt("Sort", 0),
                IsDelete = false,
                IsEnable = bool.Parse(DTRequest.GetString("IsEnable")),
                Id = DTRequest.GetInt("id", 0),
            };
            var add = new WorkClothesService().ManageEdit(model);
            var data = new TableResult { data = add, code = add ? 0 : 500, dataCount = 0, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Del()
        {
            int id = DTRequest.GetInt("id", 0);
            var add = new WorkClothesService().ManageDel(id);
            var data = new TableResult { data = add, code = add ? 0 : 500, dataCount = 0, msg = "ok" };
            _context.Response.Write(data.ToJson());
        }
        /// <summary>
        /// 查询
        /// </summary>
        public void Info()
        {
            int id = DTRequest.GetInt("id", 0);
            var model = new WorkClothesService().Info(id);
            // code is 0 whatever the service returns, so a missing item shows only in data.
            var data = new TableResult { data = model, code = 0, dataCount = 0, msg = "ok" };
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
