/*
 * Lists shipper accounts in an admin grid, filtered by keyword, lock state, order count, a date
 * range and a city, and can delete or export the listed rows. The filter values live in a string
 * dictionary stored in Session under pageCode, so a later GET, such as a pager link carrying only
 * page=N, restores the earlier filters instead of resetting them. On first load InitSearch either
 * copies that dictionary back into the controls or builds it from the controls through LoadSearch.
 * Both paths end in BindData, which turns the dictionary into the service's where dictionary and
 * renders one page plus the pager. Export rebuilds the same kind of where dictionary and writes
 * every matching row to a spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.user
{
    public partial class shipper_list : ManagePage
    {
        //状态页面别名---删除时用
        public string pageCode = "shipper_list";
        //用于查询条件的
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// Because this field is static, one value is shared by every request and user of the
        /// application rather than by one page instance; btnExportAll_Click sets it and the ToAjax
        /// web method returns it.
        /// </summary>
        public static string DivState = "";//ID=地图ID&XY=当前视野中心点经度，纬度&WH=地图宽，地图高&Zoom=View.Zoom

        protected void Page_Load(object sender, EventArgs e)
        {
            // The export button stays visible only when the logged-in admin's user name contains
            // "admin"; the check runs on every request, postbacks included.
            if (!GetAdminInfo().user_name.Contains("admin"))
                btnExport.Visible = false;
            // The export-all button is hidden on every request, whoever is logged in.
            btnExportAll.Visible = false;
            // Filters are restored only on the first GET; on postbacks, click handlers such as
            // lbtnSearch_Click read the controls and rebind.
            if (!this.IsPostBack)
            {
                InitSearch();
            }
        }

        #region 按热度搜索
        private void InitSearch()
        {
            // With no saved filters in this session, the controls' default values become the
            // filters and are stored.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // The Session dictionary itself becomes the live one, so changes made here, such
                // as the page number, also change the Session copy.
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // A page value from a pager link replaces the saved page; without one the saved
                // page stays, so returning to the list keeps the page the user was on.
                string pages = Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pages))
                    searchDic["page"] = pages;
                // The lock, ordercount and key entries are written by LoadSearch and
                // btnExport_Click, so they are read here without a ContainsKey check.
                ddlLock.SelectedValue = searchDic["lock"];
                ddlOrderCount.SelectedValue = searchDic["ordercount"];
                txtKey.Text = searchDic["key"];
                //上次设置查询时间
                if (searchDic.ContainsKey("star"))
                    txtStar.Text = searchDic["star"];
                if (searchDic.ContainsKey("end"))
                    txtEnd.Text = searchDic["end"];
                // With area search on, the saved city goes into the hidden field that LoadSearch
                // reads back; otherwise it only preselects the city select.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];//设置当前地图为上次保存的地图
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                BindData();
            }
        }

        /// <summary>
        /// Copies the current control values into searchDic and resets to page 1, so a narrower
        /// filter does not open on a page past its end, then stores the dictionary in Session and
        /// binds.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["ordercount"] = ddlOrderCount.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // An empty hidden city falls back to 北京市, so the city entry is never empty; it only
            // filters when area search is checked and the admin has no fixed area.
            searchDic["city"] = hfCity.Value == "" ? "北京市" : hfCity.Value.Trim();
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";//记录是否使用地址搜索
            }
            Session[pageCode] = searchDic;
            //定义查询条件
            BindData();

        }
        #endregion
        /// <summary>
        /// Turns searchDic into the filter dictionary expected by UserShipperService.Page, fetches
        /// one page ordered by createTime with the newest first, binds it to the repeater and
        /// builds the pager HTML.
        /// </summary>
        public void BindData()
        {
            // A missing page entry, or one ToInt cannot parse, gives page 1.
            int page = searchDic.ContainsKey("page") ? Common.StringExt.ToInt(searchDic["page"], 1) : 1;
            string Pagesize = Common.DTRequest.GetString("pageSize");
            // Despite the comment, pageCount holds the rows per page and not the number of pages;
            // the size selector and OutPageList both receive it as the size.
            int pageCount = 0;//总页数
            // With no pageSize query value, the size comes from the cookie or the default of 30.
            // With one, it is written to the cookie and passed as the fallback to GetPageSize,
            // which still returns a positive cookie value first.
            if (string.IsNullOrEmpty(Pagesize))
            {
                pageCount = GetPageSize(30);//每页显示数
            }
            else
            {
                Common.Utils.WriteCookie(pageCode, "RENVENIXPage", Pagesize.ToString(), 14400);
                pageCount = GetPageSize(Common.StringExt.ToInt(Pagesize));
            }
            Dictionary<string, string> where = new Dictionary<string, string>();
            // Each where key (name, islock, ordercount, star, end, city, channel) is added at most
            // once, because Dictionary.Add throws on a duplicate key.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            //三态选择：0 不是 1 是 -1 不确定
            if (Common.StringExt.ToInt(searchDic["lock"]) > -1)
                where.Add("islock", searchDic["lock"]);
            //货主下单大于 0
            if (Common.StringExt.ToInt(searchDic["ordercount"]) > -1)
                where.Add("ordercount", searchDic["ordercount"]);

            #region 查询条件
            // A start date that fails to parse is left out of the filter; a parsed one is passed
            // on in the DateTime's string form.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                if (!DateTime.TryParse(searchDic["star"], out star))
                {
                    star = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out star);
                    where.Add("star", star.ToString());
                }
            }
            // The parsed end date moves forward one day so the whole end day is included: an end
            // of day D becomes midnight at the start of day D+1.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    where.Add("end", end.AddDays(1).ToString());
                }
            }
            #endregion

            // 北京市
            string areaname = GetAdminInfo().areaname;
            string channel = GetAdminInfo().channel;
            // An admin bound to an area is limited to the first comma-separated entry, so "A,B"
            // filters on "A", and the page's city choice is ignored. Admins with no area filter by
            // the chosen city only when area search is checked and the city is neither empty nor
            // "0".
            if (!string.IsNullOrEmpty(areaname))
            {
                if (areaname.Contains(","))
                {
                    where.Add("city", areaname.Split(',')[0]);
                }
                else
                {
                    where.Add("city", areaname);
                }
            }
            else
            {
                if (searchDic.ContainsKey("city") && !string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
                {
                    if (isCheckArea.Checked)
                    {
                        where.Add("city", searchDic["city"]);
                    }
                }
            }
            // A non-empty channel on the admin always narrows the list to that channel, on top of
            // every other filter.
            if (!string.IsNullOrEmpty(channel))
            {
                where.Add("channel", channel);
            }
            // Items fills the repeater and TotalItems drives the pager.
            RENVENIX.Repository.Page<UserShipper> models = AppService.UserShipperService.Page(page, pageCount, where, " order by createTime desc");
            rptList.DataSource = models.Items;
            rptList.DataBind();

            ddltxtPageNum.SelectedValue = pageCount.ToString();
            // The link template with page={0} is passed to OutPageList with the size, the current
            // page, the total row count and 8; those links are plain GETs, which InitSearch
            // handles with the saved filters.
            string pageurl = Common.Utils.CombUrlTxt("shipper_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Common.Utils.OutPageList(pageCount, page, models.TotalItems, pageurl, 8);
        }

        #region 筛选 修改时间 2016.06.16
        /// <summary>
        /// Both buttons re-read every control through LoadSearch, so any filter change starts again
        /// at page 1.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void lbtnLock_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        #endregion

        /// <summary>
        /// Checks delete rights for this page first, then deletes each checked row's shipper by its
        /// hidden id and removes that shipper's login token, looked up with type 1. Only rows of
        /// the currently bound page are in the repeater, so only those can be deleted.
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString());
            for (int i = 0; i < this.rptList.Items.Count; i++)
            {
                string _id = (this.rptList.Items[i].FindControl("hidId") as HiddenField).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    AppService.UserShipperService.Delete(_id);//删除货主
                    //删除 登录
                    var token = AppService.LoginTokenService.GetToken(_id, 1);
                    // Token removal is skipped when no token exists, so shippers who never logged
                    // in are still deleted.
                    if (token != null)
                    {
                        AppService.LoginTokenService.Delete(token);
                    }
                }
            }
            // One log entry covers the whole batch; the script message then sends the browser back
            // to the list, which reloads with the saved filters.
            AddAdminLog(RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString(), "删除货主");//记录日志
            JscriptMsg("删除数据成功！", "shipper_list.aspx");
        }

        /// <summary>
        /// 获取分页大小
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // Returns the cookie's page size when it parses as a positive integer; a missing,
            // non-numeric, zero or negative value gives the default, so a cookie of "0" with a
            // default of 30 gives 30.
            int _pagesize;
            if (int.TryParse(Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }

        #region 2016.06.21
        /// <summary>
        /// Saves the current controls into the Session filters as LoadSearch does. Instead of
        /// binding a page, it loads every matching shipper through GetAllList and writes six
        /// columns to a spreadsheet via ExportExcel.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the Session dictionary when there is one, so entries not overwritten
            // below, such as check, are kept.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            //状态
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["ordercount"] = ddlOrderCount.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["city"] = hfCity.Value == "" ? "北京市" : hfCity.Value.Trim();
            //2016-7-11 新增地点搜索
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";//记录是否使用地址搜索
            }
            Session[pageCode] = searchDic;
            //定义查询条件

            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            if (Common.StringExt.ToInt(searchDic["lock"]) > -1)
                where.Add("islock", searchDic["lock"]);
            if (Common.StringExt.ToInt(searchDic["ordercount"]) > -1)
                where.Add("ordercount", searchDic["ordercount"]);

            #region 查询条件
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                where.Add("star", star.ToString());

            }
            // As in BindData, the end moves forward one day so the whole end day is covered.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                where.Add("end", end.AddDays(1).ToString());
            }
            string areaname = GetAdminInfo().areaname;
            string channel = GetAdminInfo().channel;
            // Area and channel limits follow the same rules as BindData.
            if (!string.IsNullOrEmpty(areaname))
            {
                if (areaname.Contains(","))
                {
                    where.Add("city", areaname.Split(',')[0]);
                }
                else
                {
                    where.Add("city", areaname);
                }
            }
            else if (searchDic.ContainsKey("city") && !string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    where.Add("city", searchDic["city"]);
                }
            }
            #endregion
            if (!string.IsNullOrEmpty(channel))
            {
                where.Add("channel", channel);
            }
            // There is no paging here: every match is loaded in one call, newest first.
            var models = AppService.UserShipperService.GetAllList(where, " order by createTime desc");

            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");
            // Each shipper gives one row. The sex and lock values become text through GetSexName
            // and GetUserLockName, and the city column comes from GetUserCurrentArea, with one
            // lookup per shipper id.
            foreach (var shop in models)
            {
                DataRow dr = dt.NewRow();
                dr[0] = shop.name;
                dr[1] = GetSexName(shop.sex);
                dr[2] = shop.tel;
                dr[3] = shop.createTime;
                dr[4] = GetUserCurrentArea(shop.id);
                dr[5] = GetUserLockName(shop.isLock);
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "用户列表");
        }
        #endregion

        /// <summary>
        /// Exports shippers filtered only by keyword and lock; the date, order count, city and
        /// channel limits are not applied, and the city column is the stored city field rather than
        /// GetUserCurrentArea.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            //状态
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            Session[pageCode] = searchDic;
            //定义查询条件
            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            if (Common.StringExt.ToInt(searchDic["lock"]) > -1)
                where.Add("islock", searchDic["lock"]);

            List<UserShipper> lists = AppService.UserShipperService.GetAllList(where, " order by createTime desc");

            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");

            foreach (UserShipper shop in lists)
            {
                DataRow dr = dt.NewRow();
                dr[0] = shop.name;
                dr[1] = GetSexName(shop.sex);
                dr[2] = shop.tel;
                dr[3] = shop.createTime;
                dr[4] = shop.city;
                dr[5] = GetUserLockName(shop.isLock);
                dt.Rows.Add(dr);
            }
            // Sets the shared DivState before the export; ToAjax returns this value to any later
            // caller.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";//选中时间，省份+,否则初始值
            ExportExcel(dt, "用户列表");
        }

        /// <summary>
        /// A static page method that returns the shared DivState; it reads no request or session
        /// data.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        /// <summary>
        /// 获得省份名称
        /// </summary>
        /// <param name="proId">省份id</param>
        /// <returns>省份名称</returns>
        public string GetPorviceNameById(string proId)
        {
            // Maps the codes "101" through "135" to province-level names; any other value, null
            // included, matches no case and returns "其他".
            switch (proId)
            {
                case "101": return "北京市";
                case "102": return "天津市";
                case "103": return "河北省";
                case "104": return "山西省";
                case "105": return "内蒙古自治区";
                case "106": return "辽宁省";
                case "107": return "吉林省";
                case "108": return "黑龙江省";
                case "109": return "上海市";
                case "110": return "江苏省";
                case "111": return "浙江省";
                case "112": return "安徽省";
                case "113": return "福建省";
                case "114": return "江西省";
                case "115": return "山东省";
                case "116": return "河南省";
                case "117": return "湖北省";
                case "118": return "湖南省";
                case "119": return "广东省";
                case "120": return "广西壮族自治区";
                case "121": return "海南省";
                case "122": return "重庆市";
                case "123": return "四川省";
                case "124": return "贵州省";
                case "125": return "云南省";
                case "126": return "西藏自治区";
                case "127": return "陕西省";
                case "128": return "甘肃省";
                case "129": return "青海省";
                case "130": return "宁夏回族自治区";
                case "131": return "新疆维吾尔自治区";
                case "132": return "台湾省";
                case "133": return "香港特别行政区";
                case "134": return "澳门特别行政区";
                case "135": return "海外";
            }
            return "其他";
        }

        /// <summary>
        /// 获取第三方昵称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetThirdPartyName(object id )
        {
            // Looks the id up in both the WeChat and the Alipay login stores and returns the
            // WeChat nickname if present, otherwise the Alipay one, otherwise an empty string.
            // Both lookups run either way; a null id skips them, and a non-null id that is not a
            // GUID makes Guid.Parse throw.
            string ret = string.Empty;
            if(id != null)
            {
                //微信
                var wxName = new Content.Service.LoginByThridPartyWxService().GetModel(Guid.Parse(id?.ToString()))?.nickname;
                //支付宝
                var aliName = new Content.Service.LoginByThridPartyAliPayService().GetModel(Guid.Parse(id?.ToString()))?.nick_name;
                if(wxName != null)
                {
                    ret = wxName;
                }
                else if (aliName != null)
                {
                    ret = aliName;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取充值奖励完成订单数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetFinishOrderCount(object id)
        {
            // Passes the id's string form to OrderService, so the id must not be null.
            return new Content.Service.OrderService().GetShipperFinishedOrderCount(id.ToString());
        }

        /// <summary>
        /// 获取充值奖励录单数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetAddOrderCount(object id)
        {
            return new Content.Service.OrderService().GetShipperAddOrderCount(id.ToString());

        }
    }
}
