/*
 * Runs an admin list page for partner records, driven by a search dictionary kept in Session under
 * pageCode. On first load InitSearch either restores that dictionary into the controls or lets
 * LoadSearch build it from them. Both paths end in BindData, which turns the entries into a filter
 * for UserPartnerService paging and fills the repeater and pager. The event handlers re-run the
 * search, delete checked rows along with their partner login tokens, or export the current page or
 * every matching row to Excel. The public helpers at the bottom look up related values by id for
 * each displayed row.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public class userpartner : ManagePage
    {
        protected HtmlForm form1;
        protected LinkButton btnDelete;
        protected DropDownList ddlLock;
        protected TextBox txtAddOrderCount;
        protected TextBox txtChildUserCount;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Button btnExport;
        protected Button btnExportAll;
        protected CheckBox isCheckArea;
        protected HtmlSelect selProvince;
        protected HtmlSelect selCity;
        protected HiddenField hfCity;
        protected HiddenField hfId;
        protected Repeater rptList;
        protected DropDownList ddltxtPageNum;
        protected HtmlGenericControl PageContent;

        /// <summary>
        /// Used as the Session key for the saved search, the cookie name for the page size and the
        /// permission code checked before deleting.
        /// </summary>
        public string pageCode = "userpartner";
        /// <summary>
        /// Holds text values such as "lock", "key", "page", "star", "end", "ordercount",
        /// "childusercount", "city" and "check". It is a fresh empty dictionary on every request
        /// until InitSearch, LoadSearch or an export handler fills it.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (GetAdminInfo().user_name.Contains("admin") == false)
            {
                this.btnExport.Visible = false;
            }
            this.btnExportAll.Visible = false;
            this.btnExport.Visible = false;
            // Postbacks skip the restore, so button handlers decide for themselves whether to
            // rebuild the search and rebind.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // With no saved search, the initial control values become the search and are stored.
            if (this.Session[this.pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // The saved dictionary replaces the empty one, so the entries read below come from
                // the previous search rather than from the controls.
                this.searchDic = this.Session[this.pageCode] as Dictionary<string, string>;

                // A "page" query value, such as one from a pager link, overrides the saved page
                // number. Without it, the last viewed page is shown again.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    this.searchDic["page"] = page;
                }

                this.ddlLock.SelectedValue = this.searchDic["lock"];
                this.txtKey.Text = this.searchDic["key"];
                if (this.searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = this.searchDic["star"];
                }
                if (this.searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = this.searchDic["end"];
                }
                if (this.searchDic.ContainsKey("ordercount"))
                {
                    this.txtAddOrderCount.Text = this.searchDic["ordercount"];
                }
                if (this.searchDic.ContainsKey("childusercount"))
                {
                    this.txtChildUserCount.Text = this.searchDic["childusercount"];
                }
                // "check" is only present when the area checkbox was ticked. In that case the city
                // goes back into the hidden field; otherwise it goes into the city select.
                if (this.searchDic.ContainsKey("check") && this.searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = this.searchDic["city"];

                }
                else
                {
                    this.selCity.Value = this.searchDic["city"];
                }
                BindData();
            }
        }

        private void LoadSearch()
        {

            this.searchDic["lock"] = this.ddlLock.SelectedValue;
            this.searchDic["key"] = this.txtKey.Text;
            // Any new search starts again at page 1.
            this.searchDic["page"] = "1";
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            this.searchDic["ordercount"] = this.txtAddOrderCount.Text;
            this.searchDic["childusercount"] = this.txtChildUserCount.Text;
            // An empty hidden field falls back to a fixed default city name, so "city" is never
            // empty after this method runs.
            this.searchDic["city"] = this.hfCity.Value == "" ? "北京市" : hfCity.Value.Trim();
            // When the checkbox is unticked, "check" is left out rather than set to "0".
            // InitSearch and BindData test for the key or the checkbox.
            if (this.isCheckArea.Checked)
            {
                this.searchDic["check"] = "1";
            }



            this.Session[this.pageCode] = this.searchDic;
            BindData();
        }


        public void BindData()
        {
            // Falls back to page 1 when "page" is missing, and passes 1 as the default to
            // StringExt.ToInt.
            var page = this.searchDic.ContainsKey("page") ? StringExt.ToInt(this.searchDic["page"], 1) : 1;
            var tpageSize = DTRequest.GetString("pageSize");
            var pageSize = 0;
            // With no pageSize query value, the cookie decides the size, or 20 if the cookie is
            // missing or not a positive number.
            if (string.IsNullOrEmpty(tpageSize))
            {
                pageSize = GetPageSize(20);
            }
            else
            {
                // A requested page size is stored in a cookie so later requests without the query
                // value keep it. GetPageSize still prefers a positive cookie value over the number
                // passed in.
                Utils.WriteCookie(this.pageCode, "RENVENIXPage", tpageSize.ToString(), 14400);
                pageSize = GetPageSize(StringExt.ToInt(tpageSize));
            }


            var filter = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                filter.Add("name", this.searchDic["key"]);
            }

            // Only lock values of 0 or more become a filter, so -1 means no lock filter at all.
            if (StringExt.ToInt(this.searchDic["lock"]) > -1)
            {
                filter.Add("islock", this.searchDic["lock"]);
            }

            Page<UserPartner> list;

            if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
            {
                DateTime _start = DateTime.Now;
                // A failed TryParse sets _start to DateTime.MinValue and overwrites the
                // DateTime.Now default. An unreadable start date therefore becomes the smallest
                // date, not the current time.
                DateTime.TryParse(this.searchDic["star"], out _start);
                filter.Add("star", _start.ToString());
            }

            if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime _end = DateTime.Now;
                DateTime.TryParse(this.searchDic["end"], out _end);
                // One day is added so the end date counts in full: an end of day D becomes
                // midnight of D+1, and rows created at any time on D still match.
                filter.Add("end", _end.AddDays(1).ToString());
            }

            if (!string.IsNullOrEmpty(this.searchDic["ordercount"]))
            {
                int _addordercount = 0;
                // Text that is not a number parses to 0, so the filter is sent as "0" rather than
                // dropped.
                int.TryParse(this.searchDic["ordercount"], out _addordercount);

                filter.Add("ordercount", _addordercount.ToString());
            }

            if (!string.IsNullOrEmpty(this.searchDic["childusercount"]))
            {
                int _childUserCount = 0;
                int.TryParse(this.searchDic["childusercount"], out _childUserCount);

                filter.Add("childUserCount", _childUserCount.ToString());
            }

            // The city only filters results when the area checkbox is ticked on this request. "0"
            // and empty values never filter.
            if (this.searchDic.ContainsKey("city") && !string.IsNullOrEmpty(this.searchDic["city"]) && this.searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    filter.Add("city", this.searchDic["city"]);
                }

            }


            // Results are ordered newest first by createTime. list.TotalItems drives the pager
            // below.
            list = new UserPartnerService().Page(page, pageSize, filter, " order by createTime desc");
            this.rptList.DataSource = list.Items;
            this.rptList.DataBind();
            this.ddltxtPageNum.SelectedValue = pageSize.ToString();
            // "__id__" is the placeholder in the URL pattern that the pager fills with each page
            // number.
            var from_url = Utils.CombUrlTxt("userpartner.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, page, list.TotalItems, from_url, 8);
        }
        #region 事件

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
            // The delete permission for this page is checked before any row is touched.
            this.ChkAdminLevel(this.pageCode, DTEnums.ActionEnum.Delete.ToString());
            for (var i = 0; i < this.rptList.Items.Count; i++)
            {
                // Each repeater row carries its record id in the hidden field "hidId" and its
                // selection in the checkbox "chkId".
                var sid = ((HiddenField)this.rptList.Items[i].FindControl("hidId")).Value;
                var cb = (CheckBox)this.rptList.Items[i].FindControl("chkId");

                if (cb.Checked)
                {
                    new UserPartnerService().Delete(sid);


                    // After the partner record is deleted, its partner-type login token, if there
                    // is one, is deleted too, so the removed partner's token is not left behind.
                    var lt = AppService.LoginTokenService.GetToken(sid, (int)RENVENIX.Common.DTEnums.LoginType.partner);
                    if (lt != null)
                    {
                        AppService.LoginTokenService.Delete(lt);
                    }

                }
            }
            // One log entry and one message are written per click, however many rows were checked,
            // even if none were.
            this.AddAdminLog(RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString(), "删除合伙人");
            this.JscriptMsg("删除数据成功！", "userpartner.aspx");

        }

        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric, zero or negative cookie value all lead to the default.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out int pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }
        #endregion


        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Rebuilds and stores the search as LoadSearch does, except that the order-count and
            // child-user-count entries are not written or used as filters.
            this.searchDic["lock"] = this.ddlLock.SelectedValue;
            this.searchDic["key"] = this.txtKey.Text;
            this.searchDic["page"] = "1";
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            this.searchDic["city"] = this.hfCity.Value == "" ? "北京市" : hfCity.Value.Trim();
            if (this.isCheckArea.Checked)
            {
                this.searchDic["check"] = "1";
            }


            this.Session[this.pageCode] = this.searchDic;
            var page = StringExt.ToInt(this.searchDic["page"], 1);
            // Only page 1 is fetched, using the cookie page size or 10. The export therefore holds
            // at most one page of rows, not every match.
            var pageSize = GetPageSize(10);
            var filter = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                filter.Add("name", this.searchDic["key"]);
            }

            if (StringExt.ToInt(this.searchDic["lock"]) > -1)
            {
                filter.Add("islock", this.searchDic["lock"]);
            }

            Page<UserPartner> list;

            if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
            {
                DateTime _start = DateTime.Now;
                DateTime.TryParse(this.searchDic["star"], out _start);
                filter.Add("star", _start.ToString());
            }

            if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime _end = DateTime.Now;
                DateTime.TryParse(this.searchDic["end"], out _end);
                filter.Add("end", _end.AddDays(1).ToString());
            }


            if (this.searchDic.ContainsKey("city") && !string.IsNullOrEmpty(this.searchDic["city"]) && this.searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    filter.Add("city", this.searchDic["city"]);
                }

            }

            list = new UserPartnerService().Page(page, pageSize, filter, " order by createTime desc");


            var dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");

            foreach (var item in list.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = GetSexName(item.sex);
                dr[2] = item.tel;
                dr[3] = item.createTime;
                // The city column comes from GetUserCurrentArea for each row, so the city is
                // looked up once per exported row.
                dr[4] = GetUserCurrentArea(item.id);
                dr[5] = GetUserLockName(item.isLock);
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "用户列表");
        }
        /// <summary>
        /// Static, so one value is shared by every request and user in the application until it is
        /// set again.
        /// </summary>
        public static string DivState = "";
        #region 二次开发新增导出所有数据
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // Only the name keyword and lock state filter this export. Dates, counts and city are
            // ignored, and only "lock" and "key" are stored back in Session.
            this.searchDic["lock"] = this.ddlLock.SelectedValue;
            this.searchDic["key"] = this.txtKey.Text;
            this.Session[this.pageCode] = this.searchDic;
            var filter = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                filter.Add("name", this.searchDic["key"]);
            }

            if (StringExt.ToInt(this.searchDic["lock"]) > -1)
            {
                filter.Add("islock", this.searchDic["lock"]);
            }
            // GetAllList returns every matching row without paging.
            var list = new UserPartnerService().GetAllList(filter, " order by createTime desc");
            var dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("性别");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");

            foreach (var item in list)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = GetSexName(item.sex);
                dr[2] = item.tel;
                dr[3] = item.createTime;
                // Here the city column takes item.city straight from the record, unlike the page
                // export, which looks it up per row.
                dr[4] = item.city;
                dr[5] = GetUserLockName(item.isLock);
                dt.Rows.Add(dr);
            }
            // The fixed string is stored in the shared static field, where ToAjax can return it.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dt, "用户列表");
        }
        #region land
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            // Returns an empty string until the export-all handler has run at least once in the
            // current application domain.
            return DivState;
        }
        #endregion
        #region  获取省名称
        /// <summary>
        /// 通过省编号，返回名称
        /// </summary>
        public string GetPorviceNameById(string proId)
        {
            // Codes "101" through "135" each map to one name. Any other value, null included,
            // falls to the default branch.
            switch (proId)
            {
                case "101":
                  return  "北京市";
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
        #endregion
        #endregion
        #region 代码隐藏
        /// <summary>
        /// Returns an empty string for a null id or when neither lookup finds a record. A non-empty
        /// id that is not a GUID makes Guid.Parse throw.
        /// </summary>
        public string GetThirdPartyName(object id)
        {
            var _id = string.Empty;
            if (id != null)
            {

                var wx = new LoginByThridPartyWxService().GetModel(System.Guid.Parse(id.ToString()));
                var ali = new LoginByThridPartyAliPayService().GetModel(System.Guid.Parse(id.ToString()));

                // Both lookups always run, but a Wx record's nickname wins over an AliPay record's
                // nick_name.
                if (wx != null)
                {
                    _id = wx.nickname;
                }
                else if (ali != null)
                {
                    _id = ali.nick_name;
                }
            }

            return _id;
        }
        public int GetFinishOrderCount(object id)
        {

            // Takes the count of finished orders for this id from OrderService. A null id throws
            // at ToString.
            return new OrderService().GetShipperFinishedOrderCount(id.ToString());
        }

        public int GetChildOrderCount(object id)
        {
            return new UserPartnerService().GetTotalChildOrderCount(id.ToString());
        }


        public string GetPartnerName(string id)
        {
            // The null-conditional operator returns null instead of throwing when no partner has
            // this id.
            return new UserPartnerService().GetById(id.ToString())?.name;
        }
        #endregion


    }
}
