/*
 * Admin page listing packages page by page, filtered by title keyword and opened city. Search
 * criteria live in a dictionary saved in Session under pageCode. LoadSearch rebuilds that
 * dictionary from the controls and restarts at page 1, while InitSearch restores it, letting a
 * pager link's page value override the saved page. BindData turns the dictionary into service
 * parameters and renders the repeater and pager. Page size comes from a cookie that the page-size
 * textbox writes, with 10 as the fallback.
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
using RENVENIX.Content.Service.Cache;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.settings
{
    public class package_list : ManagePage
    {
        protected HtmlForm form1;
        protected LinkButton btnDelete;
        protected TextBox txtKey;
        protected DropDownList ddlbankName;
        protected DropDownList ddlOpenCity;
        protected Button btnSearch;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        /// <summary>
        /// One key serves three purposes: the permission check, the Session entry for search
        /// criteria, and the page-size cookie name.
        /// </summary>
        public string pageCode = "package_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            // Controls are bound only on first load; on a postback the event handlers rebind the
            // list.
            if (!IsPostBack)
            {
                DropDownListBind();
                InitSearch();
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        private void InitSearch()
        {
            // With no saved criteria, the search starts from the freshly bound controls.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page value in the querystring overrides the saved page, so ?page=3 makes
                // BindData show page 3.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page; //页码
                }
                // Reads "key" without checking for it, relying on LoadSearch, which always sets
                // it.
                txtKey.Text = searchDic["key"];//关键字
                if (searchDic.ContainsKey("city"))
                {
                    ddlOpenCity.SelectedIndex = ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));//开通城市                                                                
                }
                BindData();
            }

        }
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;//关键字
            searchDic["page"] = "1"; //页码
            // With the placeholder selected, the stored value is its name, and BindData ignores
            // that value.
            searchDic["city"] = ddlOpenCity.SelectedValue;                    
            Session[pageCode] = searchDic;
            BindData();
        }
        private void DropDownListBind()
        {
            List<Area> modelList = new RENVENIX.Content.Service.AreaService().GetAreaListByStatus();
            // The placeholder sits at index 0; because its name is also its value, BindData can
            // recognise it and skip the city filter.
            modelList.Insert(0, new Area { name = "请选择城市" });
            this.ddlOpenCity.DataSource = modelList;
            this.ddlOpenCity.DataTextField = "name";
            // The value field is the name as well, so the city filter sends the city's name to the
            // service.
            this.ddlOpenCity.DataValueField = "name";
            this.ddlOpenCity.DataBind();
        }
        public void BindData()
        {
            // The page comes from the saved criteria first and from the querystring only when the
            // dictionary has no page.
            int _pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int _pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> _param = new Dictionary<string, string>();
            if (searchDic.ContainsKey("city") && !searchDic["city"].Equals("") && !searchDic["city"].Equals("请选择城市"))
            {
                string key = searchDic["city"];
                _param.Add("city", key);
            }
            // A keyword made only of spaces passes this check and is trimmed to an empty title
            // filter.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                string key = searchDic["key"].ToString().Trim();
                _param.Add("title", key);
            }
            // Results are sorted by sortid in descending order.
            Page<RENVENIX.Content.Model.Package> drivers = new RENVENIX.Content.Service.PackageService().Page(_pageIndex, _pageSize, _param, " order by sortid desc");
            rptList.DataSource = drivers.Items;
            rptList.DataBind();
            txtPageNum.Text = _pageSize.ToString();
            string _pageUrl = Utils.CombUrlTxt("package_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, _pageIndex, drivers.TotalItems, _pageUrl, 8);
        }
        /// <summary>
        /// Turns a status value into a label: "1" is enabled and anything else is disabled; a null
        /// argument throws on ToString.
        /// </summary>
        public string GetAreaStatusName(object type)
        {
            string str;
            switch (type.ToString())
            {
                case "1":
                    str = "启用";
                    break;
                default:
                    str = "禁用";
                    break;
            }
            return str;
        }
        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each repeater row carries a hidden id and a checkbox, looked up by control id.
            for (int i = 0; i < rptList.Items.Count; i++)
            {

                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");

                if (cb.Checked)
                {
                    new RENVENIX.Content.Service.PackageService().Remove(Id);
                    // One log entry is written for each deleted row.
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除服务项");    //记录日志
                }
            }
            // The success message and redirect happen even when no row was checked.
            JscriptMsg("删除数据成功！", "package_list.aspx");

        }
        /// <summary>
        /// 控件类型
        /// </summary>
        public string showControlName(string controlType)
        {
            // controlType "1" and "2" get specific checkbox labels; any other value, including
            // null, keeps this default label.
            string controlName = "文本陈述";
            if (controlType == "1")
            {
                controlName = "搬运复选框";
            }
            else if (controlType == "2")
            {
                controlName = "货运复选框";
            }
            return controlName;
        }
        /// <summary>
        /// 修改分页条数
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize;
            // Text that is not a number, or a number of zero or less, leaves the cookie unchanged,
            // but the redirect still reloads the page.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            // The redirect is a fresh request, so InitSearch restores the saved criteria and uses
            // the new page size.
            Response.Redirect("package_list.aspx");
        }
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Returns the cookie's page size when it parses to a positive integer; for example,
            // "25" gives 25, while "0" or "abc" gives the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
    }
}
