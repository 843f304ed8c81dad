/*
 * Lists CityCarPrice records in pages and deletes the ticked ones. Page_Load checks view
 * permission and binds only on first load; BindData takes the page number from the query string
 * and the page size from a cookie. btnDelele_Click checks delete permission, walks the repeater
 * rows, deletes each checked row by its hidden id and logs each delete. The page-size box writes
 * the cookie and redirects, so the next load uses the new size.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class carTypeMoveHomePrice_list : ManagePage
    {
        /// <summary>
        /// Serves as the permission key for ChkAdminLevel and as the cookie name for the page size.
        /// </summary>
        public string pageCode = "carTypeMoveHomePrice_list";

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            // A missing or non-numeric "page" value becomes 1.
            var pageIndex = DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            var filter = new Dictionary<string, string>();
            // The filter is empty, so all records are paged.
            var list = new CityCarPriceService().Page(pageIndex, pageSize, filter, "");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string strWhere = Utils.CombUrlTxt("carTypeMoveHomePrice_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, list.TotalItems, strWhere, 8);
        }

        #region 按钮事件===========================

        /// <summary>
        /// 批量删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each repeater item must contain the controls "hidId" and "chkId", because the
            // FindControl results are cast and used without a null check.
            for (var i = 0; i < rptList.Items.Count; i++)
            {
                var hidId = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                var chkId = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (chkId.Checked)
                {
                    new CityCarPriceService().Delete(hidId);
                    // Each deleted row gets its own log entry; for example, three ticked rows give
                    // three Delete calls and three log entries.
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除用车价格配置", null, 0);
                }
            }
            // The message and the return to the list happen even when no row was ticked.
            JscriptMsg("删除数据成功！", "carTypeMoveHomePrice_list.aspx");
        }

        #endregion

        #region 设置分页数量===================
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _size;
            if (int.TryParse(txtPageNum.Text.Trim(), out _size))
            {
                if (_size > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _size.ToString(), 14400);
                }
            }
            Response.Redirect("carTypeMoveHomePrice_list.aspx");
        }

        /// <summary>
        /// Returns the cookie value when it parses to a positive integer, and otherwise the given
        /// default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _cookie_size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
            {
                if (_cookie_size > 0)
                {
                    return _cookie_size;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
