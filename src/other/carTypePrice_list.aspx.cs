/*
 * Paged list of car-type prices with keyword and car-type filters and bulk delete. The filters and
 * current page live in a dictionary kept in the session under pageCode, so they survive redirects
 * back to this page. LoadSearch is the only place that fills and stores it, and it always sets
 * key, carType and page. BindData turns that dictionary into service filter arguments, queries one
 * page and renders the repeater and the pager. Page size comes from a request parameter or a
 * cookie and falls back to 30.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class carTypePrice_list : ManagePage
    {

        public string pageCode = "carTypePrice_list";
        
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Viewing needs the View permission, and deleting re-checks for Delete.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString()); //检查权限
            if (!Page.IsPostBack)
            {
                BindCarDropData();
                // Must run after BindCarDropData so the stored car type can be selected in the
                // already filled dropdown.
                InitSearch();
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
                // With no saved search, the current default control values become the search, and
                // page 1 is shown.
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pageString = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageString))
                {
                    // A page number in the query string overwrites the stored one. For example, a
                    // pager link with page=3 sets page to "3" before binding.
                    searchDic["page"] = pageString;
                }
                if (searchDic.ContainsKey("carType"))
                {
                    ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["carType"]));
                }
                // Direct indexing relies on the stored dictionary coming from LoadSearch, which
                // sets all three keys.
                txtKey.Text = searchDic["key"];
                BindData();
            }
        }
      
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        // 加载关键字
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // A new search always restarts at page 1.
            searchDic["page"] = "1";
            HttpContext.Current.Session[pageCode] = searchDic;
            BindData();
        }

        #endregion

        #region 绑定车型
        /// <summary>
        /// 车型
        /// </summary>
        private void BindCarDropData()
        {
            List<CarTypeDictionary> list = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder entry with code -1 stands for all car types, and BindData adds no
            // car filter for it.
            list.Insert(0, new CarTypeDictionary { code = -1, name = "车型" });
            ddlCarType.DataSource = list;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }
        #endregion

        #region 获取、设置分页数量
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // A missing, non-numeric or non-positive cookie value falls back to the caller's
            // default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                    return pageSize;
            }

            return _default_size;
        }
        #endregion

        #region  分页数据
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindData()
        {
            // Falls back to page 1 if the stored value is not a number.
            int pageIndex =  StringExt.ToInt(searchDic["page"] ,1);
            string pagesize = DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(pagesize))
            {
                pageSize = GetPageSize(30); //每页数量
            }
            else
            {
                // A pageSize query value is saved to the cookie and also passed as the default, so
                // it is used whenever the cookie does not yield a positive number.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                pageSize = GetPageSize(pagesize.ToInt());
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("keywords", searchDic["key"]);
            }
            // Example: carType "-1" (the placeholder) is not above -1, so no carcode filter is
            // sent, while "2" adds carcode=2.
            if (searchDic["carType"].ToInt() > -1)
            {
                dic.Add("carcode", searchDic["carType"]);
            }
            Page<CarTypePricetbl> model = new CarTypePricetblService().Page(pageIndex, pageSize, dic);
            rptList.DataSource = model.Items;
            rptList.DataBind();

            //绑定页数
            this.txtPageNum.Text = pageSize.ToString();
            //绑定页码
            string pageUrl = Utils.CombUrlTxt("carTypePrice_list.aspx", "page={0}", "__id__");
            //绑定页码
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, model.TotalItems, pageUrl , 8);
        }
        #endregion

        #region 批量删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString()); //检查权限
            // Each checked row is deleted by its hidden id and logged one at a time. Unchecked
            // rows are skipped.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cbSelect = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cbSelect.Checked)
                {
                    new CarTypePricetblService().Delete(id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除用车价格配置");
                }
            }
            JscriptMsg("删除数据成功！", "carTypePrice_list.aspx");
        }
        #endregion

        #region 设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
            }
            // Redirecting without a page parameter keeps the page number saved in the session.
            Response.Redirect("carTypePrice_list.aspx");
        }
        #endregion


    }
}
