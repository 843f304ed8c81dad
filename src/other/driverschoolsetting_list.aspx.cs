/*
 * Lists driver-school settings by sortid descending, filtered by location, type and keyword, with
 * paging. The filter values live in a dictionary kept in Session under pageCode, so coming back to
 * the page restores the last search. InitSearch either restores that dictionary or has LoadSearch
 * build it from the controls, and both paths end in BindData. The search button rebuilds it and
 * resets to page 1. GetDriverSchoolType turns a stored type number into its display label for each
 * row.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace RENVENIX.Web.admin.other
{
    public class driverschoolsetting_list : ManagePage
    {
        protected HtmlForm form1;
        protected DropDownList ddlGet;
        protected DropDownList ddlTypes;
        protected TextBox txtKey;
        protected Button btnSearch;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        #region 构造函数 ============开始
        public string pageCode = "driverschoolsetting_list";
        /// <summary>
        /// Holds the keys page, location, type and keyword. BindData reads page, location and type
        /// without a key check, so any dictionary stored under pageCode must contain them.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        #endregion
        #region 窗口加载 ============开始
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        #endregion
        #region 绑定搜索参数 ========开始
        private void InitSearch()
        {
            if (this.Session[pageCode] == null)
                LoadSearch();
            else
            {
                // On a return visit the saved dictionary is reused, and a page query value
                // replaces the saved page. The controls are set back to the saved filters before
                // binding.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                    searchDic["page"] = page;
                this.ddlGet.SelectedValue = searchDic["location"];
                this.ddlTypes.SelectedValue = searchDic["type"];
                if (searchDic.ContainsKey("keyword"))
                    this.txtKey.Text = searchDic["keyword"];
                BindData();
            }
        }
        #endregion

        #region 数据绑定 =============开始
        public void BindData()
        {
            int PageIndex = StringExt.ToInt(searchDic["page"], 1);
            int PageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The keyword is read from the text box rather than the dictionary. On a restored
            // visit the box was just set from the saved keyword, so both agree.
            dic.Add("keyword", this.txtKey.Text);
            // Location and type filter only when they convert to a number above 0; 0 or below adds
            // no filter for that field.
            if (StringExt.ToInt(searchDic["location"]) > 0)
                dic.Add("location", searchDic["location"]);
            if (StringExt.ToInt(searchDic["type"]) > 0)
                dic.Add("type", searchDic["type"]);

            Page<DriverSchoolSetting> list = new DriverSchoolSettingService()
                .Page(PageIndex, PageSize, dic, " order  by sortid  desc");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            this.txtPageNum.Text = PageSize.ToString();
            string para = Utils.CombUrlTxt("driverschoolsetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(PageSize, PageIndex, list.TotalItems, para, 8);
        }
        #endregion

        #region 搜索数据 =============开始
        /// <summary>
        /// Resets to page 1, copies the current controls into searchDic, and stores that same
        /// object in Session before binding.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["location"] = this.ddlGet.SelectedValue;
            searchDic["type"] = this.ddlTypes.SelectedValue;
            searchDic["keyword"] = this.txtKey.Text;
            this.Session[pageCode] = searchDic;
            BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        #endregion

        /// <summary>
        /// Maps type codes 1 to 10 to their labels. Any other value, 0 included, gets the same
        /// label as 1. type must not be null, since ToString is called on it.
        /// </summary>
        public string GetDriverSchoolType(object type)
        {
            string DriverSchoolType = string.Empty;
            switch (StringExt.ToInt(type.ToString()))
            {
                case 1:
                    DriverSchoolType = "平台规则";
                    break;
                case 2:
                    DriverSchoolType = "接单技巧";
                    break;
                case 3:
                    DriverSchoolType = "课堂培训";
                    break;
                case 4:
                    DriverSchoolType = "常见问题";
                    break;
                case 5:
                    DriverSchoolType = "注册规则";
                    break;
                case 6:
                    DriverSchoolType = "计费规则";
                    break;
                case 7:
                    DriverSchoolType = "会员规则";
                    break;
                case 8:
                    DriverSchoolType = "订单规则";
                    break;
                case 9:
                    DriverSchoolType = "处罚规则";
                    break;
                case 10:
                    DriverSchoolType = "服务要求";
                    break;
                default:
                    DriverSchoolType = "平台规则";
                    break;
            }
            return DriverSchoolType;
        }


        #region 切换每页显示行数控件 ========开始
        /// <summary>
        /// Only a positive parsed size updates the cookie. After the redirect, the restored session
        /// dictionary supplies the page, because the URL carries none.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("driverschoolsetting_list.aspx");
        }
        #endregion

        #region 获取列表页显示行数 ==========开始
        /// <summary>
        /// Returns the cookie value when it parses to a positive int, else the default 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            object obj = Utils.GetCookie(pageCode, "RENVENIXPage");
            if (int.TryParse(obj != null ? obj.ToString() : null, out _pagesize))
            {
                if (_pagesize > 0)
                    _default_size = _pagesize;
            }
            return _default_size;
        }
        #endregion
    }
}
