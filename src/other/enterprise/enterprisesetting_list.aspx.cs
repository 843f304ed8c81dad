/*
 * An admin page that lists enterprises by name search, with paging and helper methods that return
 * per-enterprise order, user and charge figures. A user whose user_name does not contain "admin"
 * gets floatHead shown. If such a user has a given role id, the list is limited to enterprises
 * whose sysname and systel match theirs. Search state is kept in Session under pageCode, and the
 * page size in a cookie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisesetting_list : ManagePage
    {
        public string pageCode = "enterprisesetting_list";
        /// <summary>
        /// Set in Page_Load before any BindData call. When true, the role-based restriction in
        /// BindData is skipped.
        /// </summary>
        public bool isAdminControl = false;
        public bool isControl = false;

        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is a substring test, so any user name containing "admin" counts as admin.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                RoleManager();//权限控制
            }
            else
            {
                isAdminControl = true;
            }
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        #region 搜索
        /// <summary>
        /// With no stored state, this searches with the current box. Otherwise it restores the key
        /// and the page, taking the page from a pager link if one is present.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                //保持搜索状态
                searchDic = Session[pageCode] as Dictionary<string, string>;

                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                txtKey.Text = searchDic["key"];

                BindData();
            }
        }
        private void LoadSearch()
        {
            // The key is trimmed before it is stored and used as the name filter.
            searchDic["key"] = txtKey.Text.Trim();
            searchDic["page"] = "1";

            Session[pageCode] = searchDic;

            BindData();
        }
        #endregion

        #region 数据绑定
        public void BindData()
        {
            int pageno = searchDic["page"].ToInt(1);
            var perpage = GetPageSize(10);
            Dictionary<string, string> searchs = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                searchs.Add("name", searchDic["key"]);
            }
            // The restriction applies only when the ConfigService.IsDev flag and the role id
            // match: role 19 when IsDev is true, role 25 otherwise. Other roles see the full list.
            if (!isAdminControl)
            {
                if (RENVENIX.Content.Service.ConfigService.IsDev)
                {
                    if (GetAdminInfo().role_id == 19)
                    {
                        searchs.Add("sysname", GetAdminInfo().real_name);
                        searchs.Add("systel", GetAdminInfo().telephone);
                    }
                }
                else
                {
                    if (GetAdminInfo().role_id == 25)
                    {
                        searchs.Add("sysname", GetAdminInfo().real_name);
                        searchs.Add("systel", GetAdminInfo().telephone);
                    }
                }
            }

            var list = new EnterpriseSettingService().Page(pageno, perpage, searchs, " order by createTime desc");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            txtPageNum.Text = perpage.ToString();
            string urlparam = Utils.CombUrlTxt("enterprisesetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(perpage, pageno, list.TotalItems, urlparam, 8);
        }
        #endregion

        #region 权限控制
        /// <summary>
        /// For non-admin users this only makes floatHead visible.
        /// </summary>
        void RoleManager()
        {
            floatHead.Visible = true;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();//搜索
        }

        /// <summary>
        /// Each helper below creates a new service instance per call and passes the enterprise id
        /// as a string.
        /// </summary>
        public int GetEnterpriseOrdeConunt(object id)
        {
            return new OrderService().GetEnterpirseOrderCount(id.ToString());
        }
        public int GetEnterpriseAddOrdeConunt(object id)
        {
            return new OrderService().companyAllAddOrderCount(id.ToString());
        }

        public int GetEnterpriseFinishOrdeConunt(object id)
        {
            return new OrderService().companyAllFinishedCount(id.ToString());
        }

        /// <summary>
        /// The id is converted to a Guid because this service takes one.
        /// </summary>
        public int GetEnterpriseChildCount(object id)
        {
            return new EnterpriseCorrelationService().GeteEnterpirsePeopleCount(id.ToString().ToGuid());
        }

        public int GetEnterpriseChargeCount(object id)
        {
            return new UserShipperChargeLogService().GetUserTotalCount(id.ToString());
        }
        public decimal GetEnterpriseChargeAmount(object id)
        {
            return new UserShipperChargeLogService().GetUserTotalAmountByCompanyId(id.ToString());
        }

        #endregion

        /// <summary>
        /// Stores only a positive size, then redirects so InitSearch rebuilds the list from
        /// Session.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageNum;
            if (int.TryParse(txtPageNum.Text.Trim(), out pageNum))
            {
                if (pageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pageNum.ToString(), 14400);
                }
            }
            Response.Redirect("enterprisesetting_list.aspx");
        }

        /// <summary>
        /// A cookie value that is missing, not a whole number, or not positive gives the default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
    }
}
