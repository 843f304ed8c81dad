/*
 * Lists ads in a paged repeater after a view-permission check, deletes the checked rows, and keeps
 * a page-size preference in a cookie keyed by pageCode. BindData takes the page number from the
 * request and the size from GetPageSize, then asks AdService for that page with an empty filter
 * and renders the pager. Editing txtPageNum writes the cookie and redirects, so the next GET binds
 * with the new size.
 */
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class ad_list : ManagePage
    {
        /// <summary>
        /// Used both for the permission checks and as the cookie name for the page size, so
        /// changing it changes which rights apply and drops saved sizes.
        /// </summary>
        public string pageCode = "ad_list";
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                // Bound only on the first GET; on postback the repeater is rebuilt from view
                // state, which is what lets btnDelele_Click read each row's checkbox.
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int curPageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            var  _default_size=GetPageSize(10);
            Dictionary<string, string> _countStrWhere = new Dictionary<string, string>();
            var adList = new AdService().Page(curPageIndex, _default_size,_countStrWhere,"");
            rptList.DataSource = adList.Items;
            rptList.DataBind();
            txtPageNum.Text = _default_size.ToString();

            // The page={0} template with __id__ is handed to OutPageList to build the pager links.
            string pageUrl = Utils.CombUrlTxt("ad_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_default_size,curPageIndex, adList.TotalItems, pageUrl);
        }

        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each checked row is removed and logged on its own, so deleting three ads writes
            // three log entries; the success message and redirect follow even when nothing was
            // checked.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox chk = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (chk.Checked)
                {
                    new AdService().Remove(Id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除广告", null, 0);
                }
            }
            JscriptMsg("删除数据成功！", "ad_list.aspx");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageNum;
            // Non-numeric, zero or negative input leaves the cookie as it was; the redirect
            // happens either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageNum))
            {
                if (_pageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageNum.ToString(), 14400);
                }
            }
            Response.Redirect("ad_list.aspx");
        }

        //获取分页数
        private int GetPageSize(int _default_size)
        {
            // A cookie value that parses to a positive int wins, e.g. "20" gives 20, while a
            // missing cookie, "abc" or "0" fall back to the argument (10 from BindData).
            int _cookiepagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookiepagesize))
            {
                if (_cookiepagesize > 0)
                {
                    return _cookiepagesize;
                }
            }
            return _default_size;
        }
    }
}
