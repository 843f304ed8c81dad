/*
 * Lists customer question records with search, paging and per-row display helpers. The search
 * values live in searchDic, which is stored in Session under pageCode, so a later visit or a
 * "?page=" link restores the drop-downs and text boxes before BindData runs. BindData turns the
 * dictionary into a filter dictionary, asks CustomerCenterQuestionRecordService for one page,
 * binds rptList and writes the pager HTML. Page size comes from a cookie kept under the same
 * pageCode; changing it rewrites the cookie and redirects. The public Get* methods are meant to be
 * called from row templates to turn a record's status and user type into labels, CSS classes,
 * links and phone numbers.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionrecord_list : ManagePage
    {
        /// <summary>
        /// Used both as the Session key for the saved search and as the cookie name for the page
        /// size.
        /// </summary>
        public string pageCode = "customerquestionrecord_list";
        /// <summary>
        /// Holds the keys status, key, column, page, type, star and end; BindData reads "page",
        /// "key", "status" and "type" without checking that they exist.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.DropDownListBind();
                this.InitSearch();
            }
        }

        #region 初始化搜索

        /// <summary>
        /// 初始化搜索项
        /// </summary>
        private void InitSearch()
        {
            // No saved search yet, so the current control values become the search and the list
            // starts at page 1.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    // A page number in the query string, as written by the pager links, replaces
                    // the stored page.
                    searchDic["page"] = page;
                }
                this.ddlDeal.SelectedValue = searchDic["status"];
                this.ddlType.SelectedValue = searchDic["type"];
                this.txtKey.Text = searchDic["key"];
                // These keys are checked before use, unlike status, type and key above.
                if (searchDic.ContainsKey("column"))
                {
                    this.ddlcoloum.SelectedValue = searchDic["column"];
                }
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                BindData();
            }
        }

        /// <summary>
        /// Runs on first visit and on every search click, so a new search always goes back to page
        /// 1.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["status"] = ddlDeal.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["column"] = ddlcoloum.SelectedValue;
            searchDic["page"] = "1";
            searchDic["type"] = ddlType.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 反馈状态
        /// <summary>
        /// 反馈状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetFeedBackStatusName(string status)
        {
            string reuslt = "0";
            // Any status other than "false" in any letter case maps to "已处理"; "false" maps to
            // "待处理". status must not be null.
            if (status.ToLower() != "false")
            {
                reuslt = "1";
            }
            switch (reuslt)
            {
                case "1":
                    return "已处理";
                default:
                    return "待处理";
            }
        }
        #endregion

        #region 处理过程
        /// <summary>
        /// 处理过程
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetProcessName(string status)
        {
            string reuslt = "0";
            // Uses the same true/false test as GetFeedBackStatusName, so processed rows get a
            // "view result" label and pending rows a "fill in the handling" label.
            if (status.ToLower() != "false")
            {
                reuslt = "1";
            }
            switch (reuslt)
            {
                case "1":
                    return "查看处理结果";
                default:
                    return "填写处理过程";
            }
        }
        #endregion

        #region 用户类型超链接
        /// <summary>
        /// 用户类型超链接
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetLinkUrlByFeedType(object userid, object type)
        {
            string link = string.Empty;
            string city = "";
            string name = "";
            // Type "2" looks the user up as a shipper, "1" as a business user and "3" as a worker;
            // each branch calls GetById twice, once for city and once for name. Any other type
            // leaves city and name empty.
            if (type.ToString() == "2")
            {
                city = new UserShipperService().GetById(userid?.ToString())?.city;
                name = new UserShipperService().GetById(userid?.ToString())?.name;
            }
            else if (type.ToString() == "1")
            {
                city = new UserBusinessService().GetById(userid?.ToString())?.city;
                name = new UserBusinessService().GetById(userid?.ToString())?.name;
            }
            else if (type.ToString() == "3")
            {
                city = new UserWorkerService().GetById(userid?.ToString())?.city;
                name = new UserWorkerService().GetById(userid?.ToString())?.name;
            }

            // The id and city are URL-encoded for the query string and then attribute-encoded for
            // the single-quoted href, and the name is HTML-encoded for the link text.
            string idParam = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(userid?.ToString() ?? ""));
            string cityParam = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(city ?? ""));
            string nameText = HttpUtility.HtmlEncode(name);
            switch (type?.ToString())
            {
                case "1":
                    // Only type "1" adds the city parameter; the "&amp;" is the HTML form of the
                    // "&" between the two parameters.
                    link = "<a href ='../../user/driver_edit.aspx?id=" + idParam + "&amp;city=" + cityParam + "'>" + nameText + "</a>";
                    break;
                case "2":
                    link = "<a href ='../../user/shipper_edit.aspx?id=" + idParam + "'>" + nameText + "</a>";
                    break;
                case "3":
                    link = "<a href ='../../user/worker_edit.aspx?id=" + idParam + "'>" + nameText + "</a>";
                    break;
                // An unknown type returns an empty string, so no link is shown.
                default:
                    break;
            }
            return link;
        }
        #endregion

        #region 操作按钮样式
        /// <summary>
        /// 操作按钮样式
        /// </summary>
        /// <returns></returns>
        public string GetClassName(string status)
        {
            string reuslt = "0";
            // Processed rows get "disable" and pending rows get "success".
            if (status.ToLower() != "false")
            {
                reuslt = "1";
            }
            switch (reuslt)
            {
                case "1":
                    return "disable";
                default:
                    return "success";
            }
        }

        public string GetProClassName(string status)
        {
            string reuslt = "0";
            // Same test as GetClassName, but pending rows get "error" instead of "success".
            if (status.ToLower() != "false")
            {
                reuslt = "1";
            }
            switch (reuslt)
            {
                case "1":
                    return "disable";
                default:
                    return "error";
            }
        }
        #endregion

        #region 获取提问者手机号
        /// <summary>
        /// Returns the tel of the user found through the service that matches recivetype, or null
        /// when no user is found.
        /// </summary>
        public string GetAskUserTel(object id,string recivetype)
        {
            string result = "";
            switch (recivetype)
            {
                case "2":
                    UserShipperService serviceOne = new UserShipperService();
                    result = serviceOne.GetById(id?.ToString())?.tel;
                    break;
                case "1":
                    UserBusinessService serviceTwo = new UserBusinessService();
                    result = serviceTwo.GetById(id?.ToString())?.tel;
                    break;
                case "3":
                    UserWorkerService serviceThree = new UserWorkerService();
                    result = serviceThree.GetById(id?.ToString())?.tel;
                    break;
                // Unknown or missing types are looked up as shippers, the same as "2".
                default:
                    UserShipperService serviceFour = new UserShipperService();
                    result = serviceFour.GetById(id?.ToString())?.tel;
                    break;
            }
            return result;
        }
        #endregion
        #region 查询数据
        public void BindData()
        {
            // A page value that cannot be read falls back to page 1.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> param = new Dictionary<string, string>();
            // The keyword becomes a filter only when the column drop-down currently holds
            // "userName". It is then resolved to a business user id through GetByUser, and a null
            // id is added when no user matches.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {

                if (this.ddlcoloum.SelectedValue.Contains("userName"))
                {
                   Guid? ownerId =  new UserBusinessService().GetByUser(searchDic["key"])?.id;
                    param.Add("userId", ownerId?.ToString());
                }
            }
            // Drop-down value "-1" means no filter; only values above -1 are passed on.
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                param.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["type"]) > -1)
            {
                param.Add("reciveType", searchDic["type"]);
            }
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime dtStar;
                // If the text cannot be parsed, TryParse leaves dtStar at DateTime.MinValue, and
                // that value is what gets added.
                DateTime.TryParse(searchDic["star"], out dtStar);
                param.Add("star", dtStar.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt;
                DateTime.TryParse(searchDic["end"], out dt);
                // One day is added so that the whole end day falls inside the range; an end date
                // of day D is sent as midnight of day D+1.
                param.Add("end", dt.AddDays(1).ToString());
            }

            // Results are ordered newest first by createtime.
            Page<CustomerCenterQuestionRecord> list = new CustomerCenterQuestionRecordService().Page(pageIndex, pageSize, param, " order by createtime desc");
            this.rptList.DataSource = list.Items;
            this.rptList.DataBind();
            this.txtPageNum.Text = pageSize.ToString();
            // The "__id__" placeholder in the page URL is replaced by each page number when the
            // pager links are built.
            string pageUrl = Utils.CombUrlTxt("customerquestionrecord_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, list.TotalItems, pageUrl, 8);


        }
        #endregion
        #region 查询操作
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        #endregion

        #region 绑定下拉列表
        /// <summary>
        /// Fills the column drop-down from GetListByDictionary, showing the value field and posting
        /// the key field.
        /// </summary>
        public void DropDownListBind()
        {
            this.ddlcoloum.DataSource = GetListByDictionary();
            this.ddlcoloum.DataTextField = "value";
            this.ddlcoloum.DataValueField = "key";
            this.ddlcoloum.DataBind();
        }
        #endregion

        #region 根据身份获取另一个类型
        public string GetUserTypeNameByRecive(string type)
        {
            switch (type)
            {
                case "2":
                    return "C端";
                case "1":
                    return "司机端";
                case "3":
                    return "工人端";
                default:
                    return "C端";
            }
        }
        #endregion
        #region 绑得更多的条件
        private List<DropDownColnum> GetListByDictionary()
        {
            // The first entry has an empty key, so its "请选择" choice matches none of the column
            // checks in BindData.
            List<DropDownColnum> list = new List<DropDownColnum>();
            DropDownColnum model = new DropDownColnum
            {
                key = "",
                value = "请选择"
            };
            DropDownColnum model1 = new DropDownColnum
            {
                key ="userName",
                value = "昵称"
            };
           
            DropDownColnum model2 = new DropDownColnum
            {
                key = "userType",
                value = "身份"
            };
            DropDownColnum model3 = new DropDownColnum
            {
                key = "createTime",
                value = "反馈时间"
            };
            DropDownColnum model4 = new DropDownColnum
            {
                key = "status",
                value = "状态"
            };
            list.Add(model);
            list.Add(model1);
            list.Add(model2);
            list.Add(model3);
            list.Add(model4);
            return list;
        }
        #endregion

        #region 更改分页大小

        protected void txtPageNum_TextChanged(object sender, EventArgs e)

        {
            int pageSize;
            // Only a positive whole number is stored; other input leaves the cookie as it was.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            // Redirecting makes a fresh GET, so Page_Load restores the search and BindData reads
            // the new size from the cookie.
            Response.Redirect("customerquestionrecord_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // A missing, unreadable or non-positive cookie value gives the default size passed in,
            // which BindData sets to 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
