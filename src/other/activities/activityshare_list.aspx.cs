/*
 * An admin list of activity shares filtered by keyword, a created-time range and an optional area.
 * The filter lives in a dictionary kept in Session under pageCode, so it survives pager links and
 * redirects. The first GET of a session builds the filter from the controls through LoadSearch;
 * later GETs restore it in InitSearch and take only the page number from the query string.
 * BindData turns the filter into a term dictionary for ActivityShareService.Page and renders the
 * rows and pager. The page size comes from a cookie that txtPageNum_TextChanged writes.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityshare_list : ManagePage
    {
        /// <summary>
        /// Used as the Session key for the saved filter and as the cookie name for the page size.
        /// </summary>
        public string pageCode = "activityshare_list";
        /// <summary>
        /// Keys used are "key", "page", "star", "end", "city" and, only when the area box was
        /// ticked, "check". It is a new dictionary on each request until InitSearch swaps in the
        /// one saved in Session.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET binds here. Postbacks reach BindData through lbtnSearch_Click, or
            // through txtPageNum_TextChanged, which redirects back to a GET.
            if (!IsPostBack)
            {
                if (!IsPostBack)
                {
                    InitSearch();
                }
            }
        }

        private void InitSearch()
        {
            // No saved filter yet, so one is built from the controls. On a first GET those
            // controls hold their markup defaults.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // A "page" query value, as written into the pager links by BindData, replaces the
                // saved page so paging keeps the other filters.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // The indexer throws if "key" or "city" is missing. LoadSearch always writes both,
                // so a Session entry written by it is safe to read here.
                this.txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                // "check" is present only if the area box was ticked when the filter was saved.
                // The city then goes back to the hidden field; otherwise it goes to the city
                // select.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                BindData();
            }

        }
        private void LoadSearch()
        {
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // A hidden city value of "0" is stored as the fixed code "101001" instead.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            if (isCheckArea.Checked)
            {
                // searchDic starts empty on this request, so an unticked box leaves no "check" key
                // rather than a stale one.
                searchDic["check"] = "1";
            }
            // InitSearch reads this dictionary back on later GETs.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            //页码
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            // Comes from the cookie when that holds a positive integer; otherwise it is 10.
            int pageSize = GetPageSize(10); //每页数量

            //查询条件
            Dictionary<string, string> term = new Dictionary<string, string>();
            // Each filter is added to term only when it has a value, so an empty filter sends an
            // empty term.
            if (!string.IsNullOrEmpty(searchDic["key"])) //关键词
            {
                term.Add("keywords", searchDic["key"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                // If parsing fails, dtStar stays DateTime.MinValue and that value is still added.
                DateTime.TryParse(searchDic["star"], out DateTime dtStar);
                term.Add("star", dtStar.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out DateTime dtEnd);
                // Moves the bound to midnight after the entered day, so times later on that day
                // fall before it.
                term.Add("end", dtEnd.AddDays(1).ToString());
            }

            // The area filter applies only while the box is ticked. The city id is looked up
            // through CityService and its name is sent as "areas".
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0") //省市区
            {
                if (isCheckArea.Checked)
                {
                    string key = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    term.Add("areas", key);
                }
            }

            // The ordering clause is passed as raw text, newest created first.
            Page<ActivityShare> pagelist = new ActivityShareService().Page(pageIndex, pageSize, term, " order by createTime desc");
            //绑定列表
            rptList.DataSource = pagelist.Items;
            rptList.DataBind();

            // Shows the size actually used, so the box matches the cookie or the default of 10.
            this.txtPageNum.Text = pageSize.ToString();

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("activityshare_list.aspx", "page={0}", "__id__");
            // pageUrl carries the "__id__" placeholder for the pager to fill with each page
            // number.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, pagelist.TotalItems, pageUrl, 8);
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // Rebuilds the filter from the controls and resets the page to 1.
            LoadSearch();
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // A non-number or a value of zero or less leaves the cookie unchanged, but the
            // redirect still happens.
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            // The redirect turns the postback into a GET, so InitSearch rebinds with the saved
            // filter and the new size.
            Response.Redirect("activityshare_list.aspx");
        }

        //Cookie记录每页数量
        private int GetPageSize(int _default_size)
        {
            // The cookie is read with the same pageCode and field names that
            // txtPageNum_TextChanged writes.
            string cookie = Utils.GetCookie(pageCode, "RENVENIXPage");
            if (int.TryParse(cookie, out int pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }
        /// <summary>
        /// 根据省市id 返回省市名称
        /// </summary>
        /// <param name="proId"></param>
        public string GetPorviceNameById(string proId)
        {
            // Codes "101" to "135" each map to one fixed name. Any other string, null included,
            // falls to the default name.
            string name = string.Empty;

            switch (proId)
            {
                case "101":
                    name = "北京市";
                    break;
                case "102":
                    name = "天津市";
                    break;
                case "103":
                    name = "河北省";
                    break;
                case "104":
                    name = "山西省";
                    break;
                case "105":
                    name = "内蒙古自治区";
                    break;
                case "106":
                    name = "辽宁省";
                    break;
                case "107":
                    name = "吉林省";
                    break;
                case "108":
                    name = "黑龙江省";
                    break;
                case "109":
                    name = "上海市";
                    break;
                case "110":
                    name = "江苏省";
                    break;
                case "111":
                    name = "浙江省";
                    break;
                case "112":
                    name = "安徽省";
                    break;
                case "113":
                    name = "福建省";
                    break;
                case "114":
                    name = "江西省";
                    break;
                case "115":
                    name = "山东省";
                    break;
                case "116":
                    name = "河南省";
                    break;
                case "117":
                    name = "湖北省";
                    break;
                case "118":
                    name = "湖南省";
                    break;
                case "119":
                    name = "广东省";
                    break;
                case "120":
                    name = "广西壮族自治区";
                    break;
                case "121":
                    name = "海南省";
                    break;
                case "122":
                    name = "重庆市";
                    break;
                case "123":
                    name = "四川省";
                    break;
                case "124":
                    name = "贵州省";
                    break;
                case "125":
                    name = "云南省";
                    break;
                case "126":
                    name = "西藏自治区";
                    break;
                case "127":
                    name = "陕西省";
                    break;
                case "128":
                    name = "甘肃省";
                    break;
                case "129":
                    name = "青海省";
                    break;
                case "130":
                    name = "宁夏回族自治区";
                    break;
                case "131":
                    name = "新疆维吾尔自治区";
                    break;
                case "132":
                    name = "台湾省";
                    break;
                case "133":
                    name = "香港特别行政区";
                    break;
                case "134":
                    name = "澳门特别行政区";
                    break;
                case "135":
                    name = "海外";
                    break;
                default:
                    name = "其他";
                    break;
            }

            return name;
        }

        /// <summary>
        /// 获取活动分享人邀请的人数
        /// </summary>
        /// <param name="id">指定活动的id</param>
        public int GetActivityShareCount(object id)
        {
            // A null id or text that is not a GUID makes Guid.Parse throw, so each bound row needs
            // a valid id.
            int regCount = new ActivityShareCorrelationService().GetDriverInviteCount(Guid.Parse(id?.ToString()));
            return regCount;
        }
    }
}
