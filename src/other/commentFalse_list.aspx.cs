/*
 * Lists comments through a paged repeater, filtered by a keyword, a chosen column and a content
 * checkbox. On first load, InitSearch either builds the filters from the controls or restores them
 * from Session under pageCode. Either path ends in BindData, which turns the filters into a query
 * dictionary for CommentService.Page and renders the pager. The search button rebuilds the filters
 * with LoadSearch. Page size comes from a pageSize query value, else a cookie, else 30.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class commentFalse_list : ManagePage
    {
        /// <summary>
        /// Looked up by name in CarTypeDictionaryService to restrict results for users holding the
        /// Glltz action on this page.
        /// </summary>
        public const string carType="顺丰车";
        public string pageCode = "commentFalse_list";

        /// <summary>
        /// Filters stored in Session: "key", "page", "value" (the selected column) and optionally
        /// "content".
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // DropDownListBind runs after InitSearch, so the column list is bound again once
                // the filters are applied.
                InitSearch();
                DropDownListBind();
            }
        }

        #region  查询条件 
        /// <summary>
        /// 初始化搜索条件
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Stored filters survive across requests; a "page" query value replaces only the
                // saved page index, leaving the keyword and column untouched.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pageString = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageString))
                {
                    searchDic["page"] = pageString;
                }
                txtKey.Text = searchDic["key"];
                DropDownListBind();
                if (searchDic.ContainsKey("value"))
                {
                    ddlColoum.SelectedValue = searchDic["value"];
                }
                if (searchDic.ContainsKey("content"))
                {
                    // The checkbox is ticked only when a non-empty "content" value was saved; a
                    // missing or empty entry leaves it unticked.
                    if (string.IsNullOrEmpty(searchDic["content"]))
                    {
                        ckContent.Checked = false;
                    }
                    else
                    {
                        ckContent.Checked = true;
                    }
                }
                else
                {
                    ckContent.Checked = false;
                }
                BindData();
            }
        }
        // 加载关键字
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text.Trim();
            // A new search always restarts at page 1.
            searchDic["page"] = "1";
            
            searchDic["value"] = ddlColoum.SelectedValue;
            if (ckContent.Checked == true)
            {
                // Set only when ticked, so an unticked box leaves no "content" key and BindData
                // adds no content filter.
                searchDic["content"] = "valid";
            }
            HttpContext.Current.Session[pageCode] = searchDic;

            BindData();
        }

        #endregion

        #region 选择框加载方法
        /// <summary>
        /// Maps status "1" to "disable" and any other value, including null, to "success".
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
        #endregion

        #region  数据显示
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindData()
        {
            // Falls back to 1 when the stored page value does not convert to an integer.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            string pagesize = DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(pagesize) )
            {
                pageSize = GetPageSize(30); //每页数量
            }
            else
            {
                // An explicit pageSize is written to the cookie that GetPageSize reads, so later
                // requests without the parameter keep it.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                pageSize = GetPageSize(pagesize.ToInt());
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Every query starts with star = 5; choosing the "star" column with a keyword replaces
            // this value.
            dic.Add("star", "5");
            if (!string.IsNullOrEmpty(searchDic["key"]) && !string.IsNullOrEmpty(ddlColoum.SelectedValue))
            {
                // Phone-number columns are resolved to user ids first; if no user matches the
                // number, the filter value becomes null.
                if (ddlColoum.SelectedValue == "shipperId")
                {
                    dic[ddlColoum.SelectedValue] = new UserShipperService().GetByTel(searchDic["key"])?.id.ToString();
                }
                else if (ddlColoum.SelectedValue == "driverId")
                {
                    dic[ddlColoum.SelectedValue] = new UserBusinessService().GetByTel(searchDic["key"])?.id.ToString();
                }
                else
                {
                    // Other columns filter on the raw keyword, e.g. column "orderNo" with keyword
                    // "A1" gives orderNo = "A1".
                    dic[ddlColoum.SelectedValue] = searchDic["key"];
                }
            }

            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Glltz.ToString()))
            {
                dic.Add("carType", new CarTypeDictionaryService().GetCarIdByName(carType)?.code.ToString());
            }
            if (ckContent.Checked == true)
            {
                if (!string.IsNullOrEmpty(searchDic["content"]))
                {
                    // Passes the saved marker value "valid" under "content".
                    dic.Add("content", searchDic["content"]);
                }
            }

            Page<Comment> model = new CommentService().Page(pageIndex, pageSize, dic," order by createTime desc");
            this.rptList.DataSource = model.Items;
            this.rptList.DataBind();
            //绑定页数
            this.ddltxtPageNum.SelectedValue = pageSize.ToString();
            // "__id__" is the page-number placeholder that OutPageList fills in for each page
            // link.
            string pageUrl = Utils.CombUrlTxt("commentFalse_list.aspx", "page={0}", "__id__");
            //绑定页码
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, model.TotalItems, pageUrl, 8);
        }
        #endregion


        #region  筛选搜索条件

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        #endregion


        #region  下拉列表框
        public void DropDownListBind()
        {
            List<DropDownColnum> list = GetListByDictionary();
            ddlColoum.DataSource = list;
            ddlColoum.DataTextField = "value";
            ddlColoum.DataValueField = "key";
            ddlColoum.DataBind();
        }
        //绑定列表属性
        private List<DropDownColnum> GetListByDictionary()
        {
            var dicList = new List<DropDownColnum>();
            // The empty key is the "please choose" entry; BindData adds no column filter when it
            // is selected.
            var defaultData = new DropDownColnum { key = "", value = "请选择" };
            // Keys are the filter names sent to CommentService; the display text is the Chinese
            // label.
            var defaultDataOrder = new DropDownColnum { key = "orderNo", value = "订单号" };
            var defaultShipper = new DropDownColnum { key = "shipperId", value = "评价方手机号" };
            var defaultDriver = new DropDownColnum { key = "driverId", value = "被评价方手机号" };
            var defaultStar = new DropDownColnum { key = "star", value = "星级" };
            var defaultContent = new DropDownColnum { key = "contents", value = "评价内容" };
            dicList.Add(defaultData);
            dicList.Add(defaultDataOrder);
            dicList.Add(defaultShipper);
            dicList.Add(defaultDriver);
            dicList.Add(defaultStar);
            dicList.Add(defaultContent);
            return dicList;
        }
        #endregion


        #region 获取、设置分页数量
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // Only a cookie value that parses as a positive integer is used; zero, negative or
            // unparsable values fall back to the default, e.g. no cookie with default 30 gives 30.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                    return pageSize;
            }

            return _default_size;
        }
        #endregion
    }
}
