/*
 * Lists, filters, deletes and exports inviter records for an admin page. The search criteria are
 * kept as raw strings in a dictionary stored in Session under pageCode. On a first GET the page
 * either builds that dictionary from the form controls (LoadSearch) or restores the saved one into
 * the controls (InitSearch), and both paths end in BindData. BindData turns the saved strings into
 * the filter dictionary that UserInviterService expects, then binds one page of results and the
 * pager links. The export handlers build a similar filter and copy rows into a DataTable for
 * ExportExcel, and the public helpers look up names and counts by id.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Enum;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/*************************************
 * 命名空间 RENVENIX.Web.admin.user
 * 类 userInviter
 * 描述: 用户管理页面
 * */

namespace RENVENIX.Web.admin.user
{
    public class userInviter : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.LinkButton btnDelete;

        protected global::System.Web.UI.WebControls.DropDownList ddlLock;

        protected global::System.Web.UI.WebControls.TextBox txtAddOrderCount;

        protected global::System.Web.UI.WebControls.TextBox txtChildUserCount;

        protected global::System.Web.UI.WebControls.TextBox txtKey;

        protected global::System.Web.UI.WebControls.TextBox txtStar;

        protected global::System.Web.UI.WebControls.TextBox txtEnd;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Button btnExportAll;

        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selProvince;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.Repeater rptList;

        protected global::System.Web.UI.WebControls.DropDownList ddltxtPageNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        /// <summary>
        /// Used as the Session key for the saved criteria, as the cookie name for the page size,
        /// and as the permission code passed to ChkAdminLevel.
        /// </summary>
        public string pageCode = "userInviter";


        /// <summary>
        /// The field starts as a new empty dictionary on every request. Its keys are lock, key,
        /// page, star, end, ordercount, childusercount, city and check, and it holds the raw
        /// control text before BindData converts it.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> searchDic = new System.Collections.Generic.Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The next two statements hide both export buttons whatever this check finds.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            btnExportAll.Visible = false;
            btnExport.Visible = false;
            // Only the first GET loads data here. On a postback the handler for the clicked
            // control does the work.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // No Session entry means no search has been saved in this session, so the criteria
            // come from the controls' initial values.
            if (Session[pageCode] == null)
            {
                //判断是否初始化过查询信息
                LoadSearch();
            }
            else
            {
                //已经查询过
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page value in the query string, as written into the pager links, replaces the
                // saved page number and keeps the other filters.
                var p = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(p))
                {
                    searchDic["page"] = p;
                }
                // lock and key are read without a ContainsKey guard. Every handler here that
                // writes this Session entry sets both of them.
                this.ddlLock.SelectedValue = searchDic["lock"];

                this.txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                if (searchDic.ContainsKey("ordercount"))
                {
                    this.txtAddOrderCount.Text = searchDic["ordercount"];
                }
                if (searchDic.ContainsKey("childusercount"))
                {
                    this.txtChildUserCount.Text = searchDic["childusercount"];
                }
                // A check of "1" means the area filter was on. The checkbox is restored before
                // BindData runs, and BindData only applies the city filter when the box is
                // checked. Otherwise the city just preselects selCity.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else
                {
                    this.selCity.Value = searchDic["city"];
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["ordercount"] = this.txtAddOrderCount.Text;
            searchDic["childusercount"] = this.txtChildUserCount.Text;
            // An empty hidden field defaults the city to 北京市, so the saved city is never empty. It
            // only filters when the area checkbox is checked.
            searchDic["city"] = this.hfCity.Value == "" ? "北京市" : this.hfCity.Value.Trim();
            // check is only ever added, never removed. Because searchDic starts empty on each
            // request, an unchecked box leaves the key absent.
            if (this.isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            // The criteria are saved before binding, so later GETs (for example pager links)
            // restore this search through InitSearch.
            Session[pageCode] = searchDic;
            BindData();
        }

        //绑定数据
        public void BindData()
        {
            // The page comes from the saved criteria, with 1 as the fallback when the key is
            // missing.
            int page = searchDic.ContainsKey("page") ? searchDic["page"].ToInt(1) : 1;
            string pageSize = DTRequest.GetString("pageSize");
            int _pageSize = 0;
            // With no pageSize in the query, the cookie value is used, and 20 is used when the
            // cookie is absent or not positive.
            if (string.IsNullOrEmpty(pageSize))
                _pageSize = GetPageSize(20); //每页数量
            else
            {
                // A requested page size is written to the cookie so that later requests without
                // the parameter keep it.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                _pageSize = GetPageSize(pageSize.ToInt());
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // BindData, btnExport_Click and btnExportAll_Click each build this filter dictionary
            // separately. A change to one filter rule has to be repeated in each of them.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            // A lock value of -1 or below adds no islock filter.
            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime ddd;
                // When parsing fails, TryParse leaves ddd at DateTime.MinValue, so a malformed
                // start date still adds a filter at that minimum value.
                DateTime.TryParse(searchDic["star"], out ddd);
                dic.Add("star", ddd.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime ddd;
                DateTime.TryParse(searchDic["end"], out ddd);
                // One day is added so the whole end day is included. An end of day D becomes
                // midnight at the start of D+1.
                dic.Add("end", ddd.AddDays(1).ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["ordercount"]))
            {
                int ordercount = 0;
                // Non-numeric text parses to 0, and 0 is still sent as a filter.
                int.TryParse(searchDic["ordercount"], out ordercount);
                dic.Add("ordercount", ordercount.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["childusercount"]))
            {
                int count = 0;
                int.TryParse(searchDic["childusercount"], out count);
                // The filter key here is childUserCount, not the childusercount used in searchDic.
                dic.Add("childUserCount", count.ToString());
            }
            if (searchDic.ContainsKey("city") && !string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                // This reads the checkbox on the current request, not the saved check flag. That
                // is why InitSearch has to set the checkbox before it calls BindData.
                if (this.isCheckArea.Checked)
                {
                    dic.Add("city", searchDic["city"]);
                }
            }

            // Results are sorted newest first by createTime.
            Repository.Page<UserInviter> pageInfo = new UserInviterService().Page(page, _pageSize, dic, " order by createTime desc");
            rptList.DataSource = pageInfo.Items;
            rptList.DataBind();
            // The selector shows the page size actually used. That value must match one of the
            // dropdown's options.
            ddltxtPageNum.SelectedValue = _pageSize.ToString();

            // "__id__" is the placeholder in the page-link pattern that is passed to OutPageList.
            string urlPattern = Utils.CombUrlTxt("userInviter.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, page, pageInfo.TotalItems, urlPattern, 8);
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void lbtnLock_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // The delete permission is checked before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each repeater row carries its record id in the hidId hidden field and its selection
            // in the chkId checkbox. Only checked rows are deleted.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    new UserInviterService().Delete(id);
                    // For each deleted record, the login token stored for that id under the
                    // wapInviter app type is also removed, if one exists.
                    LoginToken token = RENVENIX.Content.Service.AppService.LoginTokenService.GetToken(id, Convert.ToInt32(AppTypeEnum.wapInviter));
                    if (token != null)
                    {
                        RENVENIX.Content.Service.AppService.LoginTokenService.Delete(token);
                    }
                }
            }

            // One log entry is written per click, however many rows were deleted.
            AddAdminLog(RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString(), "删除合伙人", null);//记录日志

            JscriptMsg("删除数据成功！", "userInviter.aspx");
        }

        /// <summary>
        /// The cookie value is used only if it parses as an integer above zero. For example, "0",
        /// "-5" or "abc" all fall back to _default_size.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// This repeats LoadSearch's criteria except ordercount and childusercount, and it saves
        /// them to Session. It exports only the first page of results at the cookie page size, or
        /// 10 without a cookie.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["city"] = this.hfCity.Value == "" ? "北京市" : this.hfCity.Value.Trim();
            if (this.isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[pageCode] = searchDic;

            // page was just set to "1", so the export always starts from the first page.
            int page = searchDic["page"].ToInt(1);
            int _pageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime ddd;
                DateTime.TryParse(searchDic["star"], out ddd);
                dic.Add("star", ddd.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime ddd;
                DateTime.TryParse(searchDic["end"], out ddd);
                dic.Add("end", ddd.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("city") && !string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    dic.Add("city", searchDic["city"]);
                }
            }
            Repository.Page<UserInviter> pageInfo = new UserInviterService().Page(page, _pageSize, dic, " order by createTime desc");

            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");
            foreach (var model in pageInfo.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = GetSexName(model.sex);
                dr[2] = model.tel;
                dr[3] = model.createTime;
                // The city column comes from GetUserCurrentArea by id. The export-all handler uses
                // the stored model.city instead.
                dr[4] = GetUserCurrentArea(model.id);
                dr[5] = GetUserLockName(model.isLock);

                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "用户列表");
        }

        /// <summary>
        /// Only the key and lock filters apply here. GetAllList returns every match without paging,
        /// and only those two criteria are written back to Session.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            Session[pageCode] = searchDic;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }

            List<UserInviter> pageInfo = new UserInviterService().GetAllList(dic, " order by createTime desc");

            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");
            foreach (var model in pageInfo)
            {
                DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = GetSexName(model.sex);
                dr[2] = model.tel;
                dr[3] = model.createTime;
                dr[4] = model.city;
                dr[5] = GetUserLockName(model.isLock);

                dt.Rows.Add(dr);
            }

            // DivState is a static field, so this value is shared by every request and user in the
            // application until it is assigned again.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dt, "用户列表");
        }

        public static string DivState = "";
        /// <summary>
        /// WebMethod on a public static page method exposes ToAjax as an ASP.NET page method that
        /// client script can call. It returns whatever DivState currently holds.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        public string GetPorviceNameById(string proId)
        {
            // Maps the code strings "101" to "135" to region names. Any other value, including
            // null, returns 其他.
            switch (proId)
            {
                case "101":
                    return "北京市";
                case "102":
                    return "天津市";
                case "103":
                    return "河北省";
                case "104":
                    return "山西省";
                case "105":
                    return "内蒙古自治区";
                case "106":
                    return "辽宁省";
                case "107":
                    return "吉林省";
                case "108":
                    return "黑龙江省";
                case "109":
                    return "上海市";
                case "110":
                    return "江苏省";
                case "111":
                    return "浙江省";
                case "112":
                    return "安徽省";
                case "113":
                    return "福建省";
                case "114":
                    return "江西省";
                case "115":
                    return "山东省";
                case "116":
                    return "河南省";
                case "117":
                    return "湖北省";
                case "118":
                    return "湖南省";
                case "119":
                    return "广东省";
                case "120":
                    return "广西壮族自治区";
                case "121":
                    return "海南省";
                case "122":
                    return "重庆市";
                case "123":
                    return "四川省";
                case "124":
                    return "贵州省";
                case "125":
                    return "云南省";
                case "126":
                    return "西藏自治区";
                case "127":
                    return "陕西省";
                case "128":
                    return "甘肃省";
                case "129":
                    return "青海省";
                case "130":
                    return "宁夏回族自治区";
                case "131":
                    return "新疆维吾尔自治区";
                case "132":
                    return "台湾省";
                case "133":
                    return "香港特别行政区";
                case "134":
                    return "澳门特别行政区";
                case "135":
                    return "海外";
                default:
                    return "其他";
            }
        }

        public string GetThirdPartyName(object id)
        {
            string nickName = string.Empty;
            if (id!=null)
            {
                // Both lookups run on every call, and Guid.Parse throws a FormatException when id
                // is not a GUID string. The Wx nickname is preferred, then the AliPay nick_name.
                // When neither is found, or id is null, the result is an empty string.
                string wx = new LoginByThridPartyWxService().GetModel(Guid.Parse(id.ToString()))?.nickname;
                string ali = new LoginByThridPartyAliPayService().GetModel(Guid.Parse(id.ToString()))?.nick_name;
                if (wx != null)
                {
                    nickName = wx;
                }
                else if (ali != null)
                {
                    nickName = ali;
                }
            }

            return nickName;
        }

        public int GetFinishOrderCount(object id)
        {
            // Unlike GetThirdPartyName, there is no null check here, so a null id throws a
            // NullReferenceException at ToString.
            return new OrderService().GetShipperFinishedOrderCount(id.ToString());
        }

        public int GetChildOrderCount(object id)
        {
            return new UserInviterService().GetTotalChildOrderCount(id.ToString());
        }

        /// <summary>
        /// 获取合伙人姓名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPartnerName(string id)
        {
            // The null-conditional access returns null instead of throwing when no record matches
            // the id.
            UserInviter userInviterModel = new UserInviterService().GetById(id.ToString());
            return userInviterModel?.name;
        }
    }
}
