/*
 * Lists user feedback with filters for status, user type, a keyword in a chosen column and a
 * creation date range. The filters live in a dictionary stored in Session under pageCode. A search
 * copies the controls into it. A first load either creates the dictionary from the control
 * defaults or, if one already exists, restores the controls from it and takes a new page number
 * from the query string. BindData turns the dictionary into service filters, loads one page
 * ordered newest first and renders the pager. The public helpers map row values to labels, CSS
 * class names and profile links.
 */
using RENVENIX.Content.Model;
using System;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Web;

namespace RENVENIX.Web.admin.other
{
    public partial class feedback_list : ManagePage
    {
        /// <summary>
        /// Key for both the Session entry holding the filters and the page-size cookie.
        /// </summary>
        public string pageCode = "feedback_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// Work is done only on the first request. DropDownListBind must run before InitSearch,
        /// because InitSearch sets ddlcoloum.SelectedValue, which needs the items to be bound
        /// first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DropDownListBind();
                InitSearch();
            }

        }

        private void InitSearch()
        {
            // With no saved filters, the control defaults become the first filter set.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page number in the query string, as produced by the pager links, replaces the
                // stored page.
                var page = Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                    searchDic["page"] = page;
                // LoadSearch writes every key, but star and end are still checked with ContainsKey
                // before they are read.
                ddlDeal.SelectedValue = searchDic["status"];
                ddlType.SelectedValue = searchDic["type"];
                txtKey.Text = searchDic["key"];
                ddlcoloum.SelectedValue = searchDic["sotype"];
                if (searchDic.ContainsKey("star")) txtStar.Text = searchDic["star"];
                if (searchDic.ContainsKey("end")) txtEnd.Text = searchDic["end"];
                BindData();
            }
        }

        /// <summary>
        /// Copies the current control values into the filter set and resets to page 1, so a new
        /// search starts at the first page. It then saves the set in Session and rebinds.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["status"] = ddlDeal.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["type"] = ddlType.SelectedValue;
            searchDic["sotype"] = ddlcoloum.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 显示处理状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetFeedBackStatusName(string status)
        {
            switch (status)
            {
                case "1":
                    return "已处理";
                default:
                    return "待处理";
            }
        }
        public string GetProcessName(string status)
        {
            switch (status)
            {
                case "1":
                    return "查看处理结果";
                default:
                    return "填写处理过程";
            }
        }

        /// <summary>
        /// Builds an HTML link to the user's edit page, choosing the page and the user service by
        /// feedback type. Type 1 and any unknown type go to shipper_edit with only the id. Type 2
        /// goes to driver_edit with the city from UserBusinessService, and type 3 goes to
        /// worker_edit with the city from UserWorkerService. The id is URL-encoded and the name
        /// HTML-encoded before they are joined into the markup. A lookup that finds no user gives a
        /// null city through ?.
        /// </summary>
        public string GetLinkUrlByFeedType(object userid, object type, object username)
        {
            string linkto = string.Empty;
            // This shipper lookup runs on every call; cases 2, 3 and default replace its result
            // with their own lookup.
            var city = new UserShipperService().GetById(userid != null ? userid.ToString() : null)?.city;
            string idText = HttpUtility.UrlEncode(Convert.ToString(userid));
            string nameText = HttpUtility.HtmlEncode(Convert.ToString(username));
            switch (type != null ? type.ToString() : null)
            {
                case "1":
                    linkto = "<a href ='../user/shipper_edit.aspx?id=" + idText + "'>" + nameText + "</a>";
                    break;
                case "2":
                    city = new UserBusinessService().GetById(userid != null ? userid.ToString() : null)?.city;
                    // &amp; is the HTML-escaped ampersand, because the URL sits inside an href
                    // attribute.
                    linkto = "<a href ='../user/driver_edit.aspx?id=" + idText + "&amp;city=" + HttpUtility.UrlEncode(city) + "'>" + nameText + "</a>";
                    break;
                case "3":
                    city = new UserWorkerService().GetById(userid != null ? userid.ToString() : null)?.city;
                    linkto = "<a href ='../user/worker_edit.aspx?id=" + idText + "&amp;city=" + HttpUtility.UrlEncode(city) + "'>" + nameText + "</a>";
                    break;
                default:
                    city = new UserShipperService().GetById(userid != null ? userid.ToString() : null)?.city;
                    linkto = "<a href ='../user/shipper_edit.aspx?id=" + idText + "'>" + nameText + "</a>";
                    break;
            }
            return linkto;

        }

        /// <summary>
        /// Status 1 gives the disable class and anything else gives success; GetProClassName does
        /// the same but falls back to error.
        /// </summary>
        public string GetClassName(string status)
        {
            switch (status)
            {
                case "1":
                    return "disable";
                default:
                    return "success";
            }
        }

        public string GetProClassName(string status)
        {
            switch (status)
            {
                case "1":
                    return "disable";
                default:
                    return "error";
            }
        }

        /// <summary>
        /// 服务数据
        /// </summary>
        public void BindData()
        {
            // page falls back to 1 when the stored value is not a number.
            int page = StringExt.ToInt(searchDic["page"], 1);
            // A pageSize in the query string is written to the page-size cookie and also passed as
            // the fallback. Without it, the cookie decides, or 10 if the cookie is missing.
            var cookiePagesie = DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(cookiePagesie))
            {
                pageSize = GetPageSize(10);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", cookiePagesie.ToString(), 14400);
                pageSize = GetPageSize(StringExt.ToInt(cookiePagesie));
            }
            var dic = new Dictionary<string, string>();
            // The keyword filters one column. The dropdown's current selection is checked first,
            // and only when it names none of userName, userTel or content does the stored sotype
            // decide. For example, sotype userTel with key 138 gives the single filter
            // userTel=138. The userType, createTime and status options, and the empty option, add
            // no keyword filter. Matching uses Contains, so any value holding one of these names
            // selects that column.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                if (ddlcoloum.SelectedValue.Contains("userName"))
                {
                    dic.Add("userName", searchDic["key"]);
                }
                else if (ddlcoloum.SelectedValue.Contains("userTel"))
                {
                    dic.Add("userTel", searchDic["key"]);
                }
                else if (ddlcoloum.SelectedValue.Contains("content"))
                {
                    dic.Add("content", searchDic["key"]);
                }
                else
                {
                    if (searchDic["sotype"] != null)
                    {
                        if (searchDic["sotype"].Contains("userName"))
                        {
                            dic.Add("userName", searchDic["key"]);
                        }
                        else if (searchDic["sotype"].Contains("userTel"))
                        {
                            dic.Add("userTel", searchDic["key"]);
                        }
                        else if (searchDic["sotype"].Contains("content"))
                        {
                            dic.Add("content", searchDic["key"]);
                        }
                    }
                }
            }
            // Status and type filters are added only when the value converts to 0 or more, so a
            // negative choice means no filter.
            if (StringExt.ToInt(searchDic["status"]) > -1)
                dic.Add("status", searchDic["status"]);
            if (StringExt.ToInt(searchDic["type"]) > -1)
                dic.Add("userType", searchDic["type"]);
            // If parsing fails, TryParse leaves DateTime.MinValue, and that value is still sent as
            // the start bound.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                var dt = new DateTime();
                DateTime.TryParse(searchDic["star"], out dt);
                dic.Add("star", dt.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                var dt = new DateTime();
                DateTime.TryParse(searchDic["end"], out dt);
                // One day is added to the end date, so an end of day N becomes midnight of day N+1
                // and rows created during day N fall before the bound.
                dic.Add("end", dt.AddDays(1).ToString());
            }
            // Rows come back newest first by createtime.
            var list = new FeedbackService().Page(page, pageSize, dic, " order by createtime desc");
            int totalItems = list.TotalItems;
            rptList.DataSource = list.Items;
            rptList.DataBind();
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            // Pager links carry only the page number; the filters come back from Session through
            // InitSearch on the next load.
            var url = Utils.CombUrlTxt("feedback_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, totalItems, url, 8);
        }
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        /// <summary>
        /// 控件列表绑定
        /// </summary>
        public void DropDownListBind()
        {
            // Each item's key becomes the option value and its label becomes the text, so
            // SelectedValue is compared against keys such as userName.
            ddlcoloum.DataSource = GetListByDictionary();
            ddlcoloum.DataTextField = "value";
            ddlcoloum.DataValueField = "key";
            ddlcoloum.DataBind();

        }

        /// <summary>
        /// Seven options in fixed order, the first with an empty key; BindData acts only on
        /// userName, content and userTel as keyword columns.
        /// </summary>
        private List<DropDownColnum> GetListByDictionary()
        {
            List<DropDownColnum> list = new List<DropDownColnum>();
            DropDownColnum q0 = new DropDownColnum() { key = "", value = "请选择" };
            DropDownColnum q1 = new DropDownColnum() { key = "userName", value = "昵称" };
            DropDownColnum q2 = new DropDownColnum() { key = "content", value = "内容" };
            DropDownColnum q3 = new DropDownColnum() { key = "userTel", value = "手机号" };
            DropDownColnum q4 = new DropDownColnum() { key = "userType", value = "身份" };
            DropDownColnum q5 = new DropDownColnum() { key = "createTime", value = "反馈时间" };
            DropDownColnum q6 = new DropDownColnum() { key = "status", value = "状态" };
            list.Add(q0);
            list.Add(q1);
            list.Add(q2);
            list.Add(q3);
            list.Add(q4);
            list.Add(q5);
            list.Add(q6);
            return list;
        }

        /// <summary>
        /// Returns the page-size cookie value when it parses as a positive integer, otherwise the
        /// given default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int Page = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out Page))
            {
                if (Page > 0)
                    return Page;
            }
            return _default_size;
        }
    }
}
