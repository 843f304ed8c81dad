/*
 * Answers the area monitor admin requests with JSON: configurations, area users, their areas, and
 * per-user order statistics and charts. ProcessRequest first checks the admin login through
 * ManagePage. It then stores the context in _context and dispatches on the lowercased action value
 * to one method per action. Each action reads its inputs through DTRequest, calls
 * AreaMonitorService or queries DbHelper.CurrentDb directly, and writes a TableResult as JSON.
 * Code 0 marks success and 500 a false result from a boolean service call. The action methods
 * write through _context, so ProcessRequest must set it before any of them runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Content.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;

namespace RENVENIX.Web.admin.AreaMonitor
{
    /// <summary>
    /// AreaMonitor 的摘要说明
    /// </summary>
    public class AreaMonitor : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Set once per request in ProcessRequest before dispatch; the action methods write their
        /// responses through it, which is why IsReusable returns false.
        /// </summary>
        private HttpContext _context;

        /// <summary>
        /// JSON envelope shared by the actions: code is 0 on success and 500 when a boolean service
        /// call returns false; dataCount carries a list size or paged total, and 0 for single
        /// results.
        /// </summary>
        private class TableResult
        {
            public int code { get; set; }

            public string msg { get; set; }

            public int dataCount { get; set; }

            public object data { get; set; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // Without an admin login the reply is a script that sends the parent frame to the
            // login page, and End stops the request before any action runs.
            var adminpage = new ManagePage();
            if(!adminpage.IsAdminLogin())
            {
                context.Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");
                context.Response.End();
                return;
            }

            context.Response.ContentType = "text/plain";
            this._context = context;
            // Lowercasing makes the action match case-insensitive; a name that matches no case
            // reaches default and the response body stays empty.
            string action = DTRequest.GetString("action").ToLower();
            switch (action)
            {
                case "citylist":
                    CityList();
                    break;
                case "list":
                    List();
                    break;
                case "add":
                    Add();
                    break;
                case "edit":
                    Edit();
                    break;
                case "del":
                    Del();
                    break;
                case "info":
                    Info();
                    break;
                case "userlist":
                    UserList();
                    break;
                case "arealist":
                    AreaList();
                    break;
                case "changerange":
                    ChangeRange();
                    break;
                case "mapuserlist":
                    MapUserList();
                    break;
                case "checkareaisconflict":
                    CheckAreaIsConflict();
                    break;
                case "changestatus":
                    ChangeStatus();
                    break;
                case "remark":
                    Remark();
                    break;
                case "mypanel":
                    MyPanel();
                    break;
                case "myareaorder":
                    MyAreaOrderList();
                    break;
                case "updatearea":
                    UpdateArea();
                    break;
                case "myareaorderchart":
                    MyAreaOrderChart();
                    break;
                case "setdisablewithdraw":
                    setDisableWithdraw();
                    break;
                case "cleardisablewithdraw":
                    clearDisableWithdraw();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取区域经销商配置列表
        /// </summary>
        public void List()
        {
            // No paging here, so dataCount is simply the size of the whole configuration list.
            var data = new AreaMonitorService().ConfigList();
            TableResult result = new TableResult
            {
                data = data,
                code = 0,
                dataCount = data.Count,
                msg = "ok"
            };
            _context.Response.Write(result.ToJson());
        }

        /// <summary>
        /// 设置用户禁止提现
        /// </summary>
        public void setDisableWithdraw()
        {
            // The service returns a bool; true becomes code 0 and false code 500, while msg stays
            // "ok" either way.
            var result = new AreaMonitorService().setDisableWithdraw(DTRequest.GetString("userId"));
            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        /// <summary>
        /// 取消禁止提现
        /// </summary>
        public void clearDisableWithdraw()
        {
            var result = new AreaMonitorService().clearDisableWithdraw(DTRequest.GetString("userId"));
            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        /// <summary>
        /// 新增区城经销商配置
        /// </summary>
        public void Add()
        {
            // decimal.Parse and bool.Parse throw on a missing or malformed field, so such a
            // request ends in an exception instead of a 500 envelope; IsEnable must read "true" or
            // "false" in any letter case.
            var model = new RENVENIX.Content.Model.AreaMonitor.AreaMonitor_Config
            {
                City = DTRequest.GetString("City"),
                DefaultRange = decimal.Parse(DTRequest.GetString("DefaultRange")),
                Deposit = decimal.Parse(DTRequest.GetString("Deposit")),
                OperationMobile = DTRequest.GetString("OperationMobile"),
                OperationQrUrl = DTRequest.GetString("OperationQrUrl"),
                IsEnable= bool.Parse(DTRequest.GetString("IsEnable"))
            };

            var result = new AreaMonitorService().AddConfig(model);
            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        /// <summary>
        /// 编辑区城经销商配置
        /// </summary>
        public void Edit()
        {
            // Same fields as Add plus Id, which selects the row to update; int.Parse throws when
            // Id is absent or not a number.
            var model = new RENVENIX.Content.Model.AreaMonitor.AreaMonitor_Config
            {
                City = DTRequest.GetString("City"),
                DefaultRange = decimal.Parse(DTRequest.GetString("DefaultRange")),
                Deposit = decimal.Parse(DTRequest.GetString("Deposit")),
                OperationMobile = DTRequest.GetString("OperationMobile"),
                OperationQrUrl = DTRequest.GetString("OperationQrUrl"),
                IsEnable = bool.Parse(DTRequest.GetString("IsEnable")),
                Id = int.Parse(DTRequest.GetString("Id"))
            };

            var result = new AreaMonitorService().EditConfig(model);
            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        public void Del()
        {

        }

        public void Info()
        {
            int id = DTRequest.GetInt("id", 0);
            // code is 0 whatever the service returns, so callers must inspect data to tell whether
            // a configuration was found.
            var result = new AreaMonitorService().Info(id);
            TableResult r = new TableResult { data = result, code = (0), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        public void CityList()
        {
            // Cities are sorted ascending by their default comparison before they are counted and
            // serialised.
            var list = new AreaMonitorService().CityList().OrderBy(t => t).ToList();
            var data = new TableResult { code = 0, data = list, dataCount = list.Count, msg = "ok" };
            // Serialised with JsonConvert and an explicit date format, so any DateTime in the
            // payload comes out as yyyy-MM-dd HH:mm:ss.
            _context.Response.Write(JsonConvert.SerializeObject(data, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void UserList()
        {
            var total = 0;
            // The service fills total through ref with the full match count while list holds only
            // the requested page; the defaults passed for page and limit are 1 and 50.
            var list = new AreaMonitorService().AreaMonitorUserList(
                DTRequest.GetString("city"),
                DTRequest.GetString("sereaKwd"),
                DTRequest.GetString("status"),
                DTRequest.GetString("createDate"),
                DTRequest.GetString("payStatus"),
                DTRequest.GetInt("page", 1),
                DTRequest.GetInt("limit", 50),
                ref total);

            var data = new TableResult { code = 0, data = list, dataCount = total, msg = "ok" };
            _context.Response.Write(JsonConvert.SerializeObject(data, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void AreaList()
        {
            var total = 0;
            // Same paging contract as UserList: list is one page, total the full count filled
            // through ref.
            var list = new AreaMonitorService().AreaMonitorAreaList(
                DTRequest.GetString("city"),
                DTRequest.GetString("sereaKwd"),
                DTRequest.GetInt("page", 1),
                DTRequest.GetInt("limit", 50),
                ref total);

            var data = new TableResult { code = 0, data = list, dataCount = total, msg = "ok" };
            _context.Response.Write(JsonConvert.SerializeObject(data, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void ChangeRange()
        {
            // range is read as a form decimal with 0 as the default passed and applied to the user
            // given by userId.
            var result = new AreaMonitorService().ChangeAreaRange(
                DTRequest.GetString("userId"), 
                DTRequest.GetFormDecimal("range", 0));

            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        public void MapUserList()
        {
            var total = 0;
            // Same filters as UserList, except that status is fixed to "2" instead of coming from
            // the request.
            var list = new AreaMonitorService().MapUserList(
                DTRequest.GetString("city"),
                DTRequest.GetString("sereaKwd"),
                "2",
                DTRequest.GetString("createDate"),
                DTRequest.GetString("payStatus"),
                DTRequest.GetInt("page", 1),
                DTRequest.GetInt("limit", 50),
                ref total);

            var data = new TableResult { code = 0, data = list, dataCount = total, msg = "ok" };
            _context.Response.Write(JsonConvert.SerializeObject(data, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void CheckAreaIsConflict()
        {
            // A conflict is still reported with code 0; only msg changes from "ok" to the failure
            // text, so callers must check msg rather than code.
            TableResult r = new TableResult { data = null, code = 0, dataCount = 0, msg = "ok" };

            //检查区域是否冲突
            var userId = DTRequest.GetString("userId");
            // A non-null result is the other area user whose area conflicts, and its Area and
            // Mobile are quoted in the message; null means no conflict.
            var result = new AreaMonitorService().GetExistsAreaUser(userId);
            if(result != null)
            {
                r.msg = "操作失败：与区域"+result.Area+"冲突，班长号码："+result.Mobile;
                _context.Response.Write(r.ToJson());
                return;
            }
            _context.Response.Write(r.ToJson());
        }

        public void ChangeStatus()
        {
            TableResult r = new TableResult { data = null, code = 0, dataCount = 0, msg = "ok" };

            var userId = DTRequest.GetString("userId");
            // The default passed for status is 1.
            var status = DTRequest.GetInt("status", 1);
            var result = new AreaMonitorService().ChangeUserStatus(userId, status);
            // msg reads as success even when the service returns false; code carries the real
            // outcome.
            r.msg = "操作成功";
            r.data = result;
            r.code = result ? 0 : 500;

            _context.Response.Write(r.ToJson());
        }

        public void Remark()
        {
            var result = new AreaMonitorService().ChangeUserRemark(
                DTRequest.GetString("userId"),
                DTRequest.GetString("remark"));

            TableResult r = new TableResult { data = result, code = (result ? 0 : 500), dataCount = 0, msg = "ok" };
            _context.Response.Write(r.ToJson());
        }

        /// <summary>
        /// Panel statistics returned by MyPanel. Counts and amounts start at 0 and the text fields
        /// start empty, so for a user with no linked orders only the location fields are filled.
        /// </summary>
        public class AreaPanel
        {
            public int OrderCount { get; set; } = 0;

            public int DistributeOrderCount { get; set; } = 0;

            public decimal DistributeOrderAmount { get; set; } = 0;

            public int OrderAmount { get; set; } = 0;

            public int CompleteOrderCount { get; set; } = 0;

            public decimal CompleteOrderAmount { get; set; } = 0;

            public string CompleteRate { get; set; } = "";

            public string GoodsComment { get; set; } = "";

            public string GoodsCommentRate { get; set; } = "";

            public decimal Lat { get; set; }
            public decimal Lng { get; set; }
            public decimal Range { get; set; }
            public string AreaName { get; set; }
        }

        public void MyPanel()
        {
            var data = new AreaPanel();
            var userId = DTRequest.GetString("userId");
            // The area user row supplies the map centre, the radius and the area name shown on the
            // panel.
            var user = DbHelper.CurrentDb.FirstOrDefault<RENVENIX.Content.Model.AreaMonitor.AreaMonitor_User>(
                @"select * from AreaMonitor_User where UserId=@UserId",
                new { UserId = userId});

            data.Lat = user.AreaLat;
            data.Lng = user.AreaLng;
            data.Range = user.DistributionRange;
            data.AreaName = user.Area;

            //总分单数
            data.OrderCount = DbHelper.CurrentDb.ExecuteScalar<int>(@"select count(*) from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId",
                new { AreaUserId = userId});

            // All further queries run only when this user has linked orders; otherwise the zero
            // and empty defaults are returned.
            if (data.OrderCount > 0)
            {
                // Totals the amounts of every order linked to this user in AreaMonitor_Orders,
                // whatever the link's Status; the two queries below keep only Status 2 links, the
                // distributed ones.
                data.OrderAmount = DbHelper.CurrentDb.ExecuteScalar<int>(
                    @"select sum(totalAmount) from [order] where orderno in (select orderNo from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId)",
                    new { AreaUserId = userId});

                //总分单数
                data.DistributeOrderCount = DbHelper.CurrentDb.ExecuteScalar<int>(@"select count(*) from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId and [Status]=2",
                    new { AreaUserId = userId});

                //总分单金额
                data.DistributeOrderAmount = DbHelper.CurrentDb.ExecuteScalar<decimal>(
                    @"select coalesce(sum(totalAmount),0) from [order] where orderno in (select orderNo from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId and [Status]=2)",
                    new { AreaUserId = userId});

                //完成单数
                data.CompleteOrderCount = DbHelper.CurrentDb.ExecuteScalar<int>(
                    @"select count(*) from [order] where ordertypes=3 and orderno in (select orderno from AreaMonitor_Orders where AreaUserId=@AreaUserId and Status=2) and status >= 30700",
                    new { AreaUserId = userId});

                // Completed orders are those with ordertypes 3 and status of at least 30700 among
                // the Status 2 links. Rate and score are computed only when there is at least one
                // such order, otherwise their strings stay empty. CompleteRate uses integer
                // arithmetic: 2 completed of 3 distributed gives 200 / 3 = 66, shown as "66.00%".
                if (data.CompleteOrderCount > 0)
                {
                    //完成金额
                    data.CompleteOrderAmount = DbHelper.CurrentDb.ExecuteScalar<decimal>(
                        @"select sum(totalAmount) from [order] where ordertypes=3 and orderno in (select orderno from AreaMonitor_Orders where AreaUserId=@AreaUserId and Status=2) and status >= 30700",
                        new { AreaUserId = userId});


                    //完单率
                    data.CompleteRate = ((data.CompleteOrderCount * 100) / data.DistributeOrderCount).ToString("0.00") + "%";

                    //商品评分
                    var count = DbHelper.CurrentDb.ExecuteScalar<decimal>(
                        @"select sum(iif(c.star is null,5,c.star)) as star from [order] as o left join comment as c on o.orderNo=c.orderNo where o.ordertypes=3 and o.orderno in (select orderno from AreaMonitor_Orders where AreaUserId=@AreaUserId and Status=2) and o.[status] >= 30700",
                        new { AreaUserId = userId});

                    // Average stars per completed order, where an order without a comment counts
                    // as 5; stars 4, 5 and none over 3 orders give (4 + 5 + 5) / 3 = "4.67".
                    data.GoodsComment = (count / data.CompleteOrderCount).ToString("0.00");

                    //商品好评率
                    var goodCount = DbHelper.CurrentDb.ExecuteScalar<decimal>(
                        @"select sum(iif(c.star is null or c.star = 5,5,0)) / 5 from [order] as o left join comment as c on o.orderNo=c.orderNo where o.ordertypes=3 and o.orderno in (select orderno from AreaMonitor_Orders where AreaUserId=@AreaUserId and Status=2) and o.[status] >= 30700 ",
                        new { AreaUserId = userId});

                    // goodCount is the number of completed orders rated 5 or not rated, because
                    // the query adds 5 for each such order and divides by 5; 3 of 4 orders gives
                    // 300 / 4 = "75.00%".
                    data.GoodsCommentRate = ((goodCount * 100) / data.CompleteOrderCount).ToString("0.00") + "%";
                }
            }
            
            // code is 0 whatever the queries found.
            var result = new TableResult { data = data, code = 0 , dataCount =0,msg ="ok" };
            _context.Response.Write(JsonConvert.SerializeObject(result, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void MyAreaOrderList()
        {
            var userId = DTRequest.GetString("userId");
            var page = DTRequest.GetInt("page", 1);
            var limit = DTRequest.GetInt("limit", 10);

            var total = 0;
            List<Content.Model.Order> list = new List<Content.Model.Order>();

            // Zero-based row offset: page 3 with limit 10 skips 20 rows.
            int skip = (page - 1) * limit;

            // Pages over the links ordered by Id descending, newest link first; OFFSET/FETCH needs
            // this ORDER BY.
            var r = DbHelper.CurrentDb.Fetch<string>(
                $"select orderNo from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId order by Id desc Offset {skip} Rows Fetch First {limit} Rows Only",
                new { AreaUserId = userId }).ToList();
            // When the page has no order numbers, the order query is skipped and total stays 0, so
            // a page past the end reports a total of 0.
            if(r.Count > 0)
            {
                // The fetched orders are re-sorted by createTime descending, so their order can
                // differ from the Id order used for paging.
                list = DbHelper.CurrentDb.Fetch<Content.Model.Order>(
                        @"select * from [order] o where orderno in (@ordernos) order by createTime desc",
                        new { ordernos = r }).ToList();

                // total counts every link of this user, not just the rows on the page.
                total = DbHelper.CurrentDb.ExecuteScalar<int>(
                      @"select count(*) from [AreaMonitor_Orders] o where AreaUserId=@AreaUserId",
                      new { AreaUserId = userId });
            }

            var result = new TableResult { data = list, code = 0, dataCount = total, msg = "ok" };
            _context.Response.Write(JsonConvert.SerializeObject(result, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        /// <summary>
        /// Row shape for the chart query: one day as text and the number of orders created on it.
        /// </summary>
        private class KVResult
        {
            public string createDate { get; set; }

            public int orderCount { get; set; }
        }
        public void MyAreaOrderChart()
        {
            var userId = DTRequest.GetString("userId");
            var user = DbHelper.CurrentDb.FirstOrDefault<RENVENIX.Content.Model.AreaMonitor.AreaMonitor_User>(
                @"select * from AreaMonitor_User where UserId=@UserId",
                new { UserId = userId});

            // Counts orders per day over the last 120 days whose GeoLocation lies within
            // DistributionRange of the area centre. STDistance on SRID 4326 geography returns
            // metres, so dividing by 1000 compares in kilometres. Style 23 formats the date as
            // yyyy-mm-dd, so sorting createDate as text is also chronological. Days without orders
            // are left out instead of showing as zero.
            var list = DbHelper.CurrentDb.Fetch<KVResult>(
                @"select convert(varchar(50),createTime,23) as createDate,count(*) as orderCount from [order] where createTime > @startTime and GeoLocation.STDistance(geography::Point(@lat,@lng, 4326)) / 1000<@Range group by convert(varchar(50),createTime,23) order by createDate asc",
                new { startTime = DateTime.Today.AddDays(-120), lat = user.AreaLat, lng = user.AreaLng, Range = user.DistributionRange });

            // Line-chart payload: xAxis.data holds the day labels and the one series holds the
            // counts, matched by index.
            var data = new { title = "订单趋势", legend = new List<string> { "订单数" },
                xAxis = new
                {
                    type = "category",
                    boundaryGap = false,
                    data = list.Select(t=>t.createDate).ToList()
                },
                series = new List<object>
                {
                    new
                    {
                        name = "订单数",
                        type = "line",
                        stack = "Total",
                        data = list.Select(t=>t.orderCount).ToList()
                    }
                }
            };


            var result = new TableResult { data = data, code = 0, dataCount = 0, msg = "ok" };
            _context.Response.Write(JsonConvert.SerializeObject(result, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" }));
        }

        public void UpdateArea()
        {
            // The new position is checked for conflicts before anything is written, so on a
            // conflict the stored area is left as it was; as in CheckAreaIsConflict, that case
            // returns code 0 with the failure msg.
            TableResult r = new TableResult { data = null, code = 0, dataCount = 0, msg = "ok" };

            //检查区域是否冲突
            var userId = DTRequest.GetString("userId");

            // The defaults passed for lat and lng are 0.
            var lat = DTRequest.GetFormDecimal("lat", 0);
            var lng = DTRequest.GetFormDecimal("lng", 0);
            var city = DTRequest.GetString("city");
            var areaName = DTRequest.GetString("areaName");
            // The argument order differs between the two service calls: lng comes before lat in
            // this check, and lat before lng in UpdateArea below.
            var result = new AreaMonitorService().GetExistsAreaUser(userId,lng,lat);
            if (result != null)
            {
                r.msg = "操作失败：与区域" + result.Area + "冲突，班长号码：" + result.Mobile;
                _context.Response.Write(r.ToJson());
                return;
            }

            //更新区域
            var operationResult = new AreaMonitorService().UpdateArea(userId,lat, lng, city, areaName);
            r.data = operationResult;
            r.code = operationResult ? 0 : 500;

            _context.Response.Write(r.ToJson());
        }

        /// <summary>
        /// A new instance serves each request, which the per-request _context field depends on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
