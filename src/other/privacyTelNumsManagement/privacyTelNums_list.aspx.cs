/*
 * Lists privacy number pool settings page by page and deletes the ones ticked in the list.
 * Page_Load checks view permission on every request but binds only on the first, so the delete
 * postback works on the rows already rendered. pageCode keys both the permission checks and the
 * page-size cookie that txtPageNum_TextChanged writes and GetPageSize reads.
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
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.privacyTelNumsManagement
{
    public partial class privacyTelNums_list : ManagePage
    {
        public string pageCode = "privacyTelNums_list";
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
            // The page number comes from the query string, with 1 passed as the fallback.
            int pageIndex = StringExt.ToInt(Common.DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            Dictionary<string, string> whereData = new Dictionary<string, string> { };
          
            // An empty filter set and an empty order string ask the service for every record,
            // unfiltered.
            var orderPrivacyPoolSettings = new OrderPrivacyPoolSettingService().Page(pageIndex, pageSize, whereData, "");

            // The remarks are shown as stored: the edit page stores them HTML-encoded.
            rptList.DataSource = orderPrivacyPoolSettings.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The link's page-number slot holds the __id__ token, and the template goes to
            // OutPageList with the page size, current page and total count.
            string pageUrl = Utils.CombUrlTxt("privacyTelNums_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, orderPrivacyPoolSettings.TotalItems, pageUrl, 8);
        }
        
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // Deleting needs its own permission, beyond the view check in Page_Load.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            #region 记录管理员日志
            // Walks the rows rendered on the previous request, since BindData doesn't run on a
            // postback; each ticked row is deleted and logged once, so three ticked rows give
            // three deletes and three log entries.
            for (int i = 0; i < rptList.Items.Count; i++)
            {

                string _id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    new OrderPrivacyPoolSettingService().Delete(_id);

                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除虚拟电话");
                }
            }
            #endregion

            // Shown after the loop even when no row was ticked.
            JscriptMsg("删除数据成功！", "privacyTelNums_list.aspx");
        }
        
        
     
        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // Only a positive whole number is kept: "0", "-5" or "abc" leave the cookie as it
                // was.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect drops any page value, so the list starts again at page 1 with the new
            // size.
            Response.Redirect("privacyTelNums_list.aspx");
        }
        #region 私有方法

        /// <summary>
        /// 读取分页数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                // A missing, non-numeric or non-positive cookie gives the default, 10 from
                // BindData.
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        #endregion

        /// <summary>
        /// 隐私号码类型
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public string GetPrivacyNumType(object flag)
        {
            // Only 2 maps to the first label; 0, 1 and any other value give the second.
            if(Convert.ToInt32(flag)==2)
            {
                return "运营商号码";
            }
            return "虚拟号码";


        }


        /// <summary>
        /// 隐私号码状态
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public string GetPrivacyNumStatus(object flag)
        {

            // 0 gives the disabled label and any other value, such as 1, the enabled one.
            if (Convert.ToInt32(flag) == 0)
            {
                return "禁用";
            }
            return "启用";
        }

    }
}
