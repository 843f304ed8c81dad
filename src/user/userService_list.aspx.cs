/*
 * Lists salesman partner accounts with filters that persist for the session. On first load,
 * InitSearch either captures the filter controls into searchDic through LoadSearch or restores the
 * controls from the dictionary kept in Session under pageCode. Both paths end in BindData, which
 * turns searchDic plus the admin's area and channel limits into the inDic filter. BindData then
 * fetches one page of UserPartner rows newest first and renders the pager. The search buttons
 * re-run LoadSearch, and delete removes ticked partners together with their login tokens. The
 * remaining public methods are helpers the repeater rows can call.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using System.Web.Services;
using System.Web.Script.Serialization;
using RENVENIX.Content.Service;
using System.Web.Http;
using RENVENIX.Common.WxPayApi;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Service.Admin;
using System.Data.SqlClient;
using RENVENIX.Content.Dto.Order;
using System.Web.Http.WebHost;

namespace RENVENIX.Web.admin.user
{
    public partial class userService_list : ManagePage
    {

        /// <summary>
        /// Serves as the Session key for the saved filters, the cookie name for the page size and
        /// the permission code given to ChkAdminLevel.
        /// </summary>
        public string pageCode = "userService_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Static, so it is shared by all requests; ToAjax returns it unchanged.
        /// </summary>
        public static string DivState = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitSearch();
            }
        }
        private void InitSearch()
        {
            // With nothing saved yet this session, the current control values become the filters.
            // Otherwise the saved filters are pushed back into the controls.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page query value such as page=3 replaces the stored page number in the
                // dictionary taken from the session, so pager links move through pages without
                // losing the filters.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // These keys are read without ContainsKey because LoadSearch always writes lock,
                // ordercount, key and city. A dictionary missing one would make the indexer throw
                // KeyNotFoundException.
                this.ddlLock.SelectedValue = searchDic["lock"];
                this.ddlOrderCount.SelectedValue = searchDic["ordercount"];
                this.txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                // The check key exists only when the area box was ticked. The stored city then
                // goes back to hfCity; otherwise it is shown in selCity.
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
        /// <summary>
        /// Captures every filter into a new dictionary, resets to page 1 and stores it in Session
        /// before binding. searchDic is a fresh instance on each request, so a check entry saved
        /// earlier is not carried over when the box is now unticked.
        /// </summary>
        private void LoadSearch()
        {

            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["ordercount"] = this.ddlOrderCount.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // An empty hfCity is saved as 北京市, so a city value is always present.
            searchDic["city"] = (this.hfCity.Value == "") ? "北京市" : this.hfCity.Value.Trim();
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            // Takes the page number from the filters, falling back to 1 through StringExt.ToInt's
            // default.
            int out_pageIndex = searchDic.ContainsKey("page") ? StringExt.ToInt(searchDic["page"], 1) : 1;
            //存在cookie 或者存在pagesize
            string pageSizeCk = DTRequest.GetString("pageSize");
            int out_pageSize = 0;
            if (string.IsNullOrEmpty(pageSizeCk))
            {
                out_pageSize = GetPageSize(30);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeCk.ToString(), 14400);
                out_pageSize = GetPageSize(StringExt.ToInt(pageSizeCk));
            }

            Dictionary<string, string> inDic = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                inDic.Add("name", searchDic["key"]);
            }
            // -1 means no filter on lock or order count. For example, lock "-1" adds nothing,
            // while "0" adds islock = 0.
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                inDic.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["ordercount"]) > -1)
            {
                inDic.Add("ordercount", searchDic["ordercount"]);
            }

            //时间段
            #region 时间
            if (searchDic.ContainsKey("star"))
            {
                if (!string.IsNullOrEmpty(searchDic["star"]))
                {
                    DateTime s;
                    // Only a start date that parses is added to inDic. An unparsable one adds no
                    // start filter, because the second TryParse fails as well.
                    if (!DateTime.TryParse(searchDic["star"], out s))//日期格式不对时详细
                    {
                        s = DateTime.Now;
                    }
                    if (DateTime.TryParse(searchDic["star"], out s))
                    {
                        inDic.Add("star", s.ToString());
                    }
                }
            }
            if (searchDic.ContainsKey("end"))
            {
                if (!string.IsNullOrEmpty(searchDic["end"]))
                {
                    DateTime e;
                    if (DateTime.TryParse(searchDic["end"], out e))
                    {
                        if (DateTime.TryParse(searchDic["end"], out e))
                        {
                            // The end date is moved forward one day so the whole chosen day is
                            // included; an end of the 10th becomes midnight of the 11th.
                            inDic.Add("end", e.AddDays(1).ToString());
                        }
                    }
                }
            }
            #endregion
            // The admin's own area and channel limits are applied on top of the user's filters.
            string manage_city = this.GetAdminInfo().areaname;
            string channel_Id = this.GetAdminInfo().channel;
            //权限区域筛选
            if (!string.IsNullOrEmpty(manage_city))
            {
                // A comma-separated list of cities filters only by the first one; for example,
                // "A,B" gives city A.
                if (manage_city.Contains(","))
                {//多个权限市
                    inDic.Add("city", manage_city.Split(',')[0]);
                }
                else
                {//一个权限市
                    inDic.Add("city", manage_city);
                }
            }
            else
            {//查看全部的前提下，还有城市筛选信息
                // The user's city choice is used only for admins without a city limit, and only
                // when it is non-empty, not "0", and the area box is ticked. InitSearch restores
                // that box before BindData, so a restored search keeps its city filter.
                if (searchDic.ContainsKey("city") && !string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
                {
                    if (isCheckArea.Checked)
                    {
                        inDic.Add("city", searchDic["city"]);
                    }
                }
            }
            if (!string.IsNullOrEmpty(channel_Id))
            {
                //权限区域筛选
                inDic.Add("channel", channel_Id);
            }

            #region 分页
            // Fetches the requested page with newest createTime first; list.TotalItems is the
            // total used for the pager.
            var list = new UserPartnerService().PageService(out_pageIndex, out_pageSize, inDic, " order by createTime desc");
            this.rptList.DataSource = list.Items;
            this.rptList.DataBind();
            // Shows the size in use. ASP.NET throws ArgumentOutOfRangeException here if the list
            // has items and none of them has this value.
            this.ddltxtPageNum.SelectedValue = out_pageSize.ToString();

            // Builds the pager link pattern page={0} with __id__ as the placeholder handed to
            // Utils.OutPageList.
            string pageUrl = Utils.CombUrlTxt("userService_list.aspx", "page={0}", "__id__");
            int _totalCount = list.TotalItems;




            PageContent.InnerHtml = Utils.OutPageList(out_pageSize, out_pageIndex, _totalCount, pageUrl, 8);
            #endregion
        }

        /// <summary>
        /// Re-capturing the filters also resets the view to page 1.
        /// </summary>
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
            // ChkAdminLevel checks the delete permission for this page code before any row is
            // touched.
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            // Only ticked rows are deleted. For each one, the partner login token is also
            // removed, so the user cannot keep using an existing token.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // Each repeater row carries its partner id in the hidId hidden field and its
                // selection in the chkId checkbox.
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cbo = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cbo.Checked)
                {
                    // The rows are salesmen (UserPartner, see BindData), so their partner row and token go.
                    new UserPartnerService().Delete(id);
                    //删除token
                    LoginToken loginToken = RENVENIX.Content.Service.AppService.LoginTokenService.GetToken(id, (int)LoginType.partner);
                    if (loginToken != null)
                    {
                        RENVENIX.Content.Service.AppService.LoginTokenService.Delete(loginToken);
                    }
                }
            }
            // One log entry is written per click, even when no row was ticked.
            AddAdminLog(ActionEnum.Delete.ToString(), "删除货主", null, 0);
            JscriptMsg("删除数据成功！", "userService_list.aspx");
        }


        /// <summary>
        /// Returns the page-size cookie value when it parses as a positive int, else the default.
        /// For example, a cookie of "50" gives 50, while "0" or "abc" gives the default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int out_size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out out_size))
            {
                if (out_size > 0)
                    return out_size;
            }
            return _default_size;
        }

        /// <summary>
        /// As a static WebMethod it can be called from client script as a page method, without a
        /// page instance.
        /// </summary>
        [WebMethod]
        public static string ToAjax()
        {
            return userService_list.DivState;
        }
        /// <summary>
        /// Maps province codes "101" to "135" to names, for example "119" to 广东省. Any other code,
        /// including null, yields 其他.
        /// </summary>
        public string GetPorviceNameById(string proId)
        {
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
        /// <summary>
        /// Prefers the WeChat nickname and falls back to the Alipay one, returning an empty string
        /// when id is null or neither lookup has a name. Both lookups always run, and a non-GUID id
        /// makes Guid.Parse throw FormatException.
        /// </summary>
        public string GetThirdPartyName(object id)
        {
            string nickName = string.Empty;
            if (id != null)
            {
                var nickNameWx = new LoginByThridPartyWxService().GetModel(Guid.Parse(id != null ? id.ToString() : null))?.nickname;
                var nickNameAli = new LoginByThridPartyAliPayService().GetModel(Guid.Parse(id != null ? id.ToString() : null))?.nick_name;
                if (nickNameWx != null)
                {
                    nickName = nickNameWx;
                }
                else if (nickNameAli != null)
                {
                    nickName = nickNameAli;
                }
            }
            return nickName;
        }

        /// <summary>
        /// 累计成交单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetFinishOrderCount(object id)
        {
            // A null id throws NullReferenceException at ToString.
            return new OrderService().GetShipperFinishedOrderCount(id.ToString());
        }
        /// <summary>
        /// 累计发单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetAddOrderCount(object id)
        {
            return new OrderService().GetShipperAddOrderCount(id.ToString());
        }
    }
}
