/*
 * Admin list page for charge-amount records with paging and batch delete, without a search filter.
 * Page_Load checks view permission and binds only on the first request. BindData takes the page
 * index from the query string and the page size from a cookie. It loads one page of records,
 * newest first, into the repeater and renders pager links. GetTypeName and GetDiscountStatusName
 * turn raw values into display labels for the list rows. The page-size textbox writes the cookie
 * and redirects, and the delete button removes the checked rows.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using static RENVENIX.Common.DTEnums;
using System.Runtime.Caching;
using static RENVENIX.Common.DTEnum;
using Newtonsoft.Json;
using RENVENIX.Content.Model.Transfer;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.settings
{
    public partial class companyAmount_list : ManagePage
    {
        /// <summary>
        /// This value is both the permission key and the page-size cookie name, so the page size is
        /// stored under "discount_list".
        /// </summary>
        public string pageCode = "discount_list";

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.View.ToString());
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int pageIndex = RENVENIX.Common.StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            // Left empty, so every record is paged.
            Dictionary<string, string> dic = new Dictionary<string, string>() { };

            var db = new UserShipperChargeAmountService();
            // The order clause is passed as raw text: newest createTime first.
            Page<RENVENIX.Content.Model.UserShipperChargeAmount> result = db.Page(pageIndex, pageSize, dic, "order by createTime desc");
            rptList.DataSource = result.Items;
            rptList.DataBind();

            //绑定页码
            txtPageNum.Text = pageSize.ToString();
            // Only the page number varies in the links, through the "__id__" placeholder.
            string pageUrl = Utils.CombUrlTxt("companyAmount_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Maps codes 1, 2, 3, 8 and 9 to labels. Any other code, including null, falls to the same
        /// label as "2", so "4" displays like "2".
        /// </summary>
        public string GetTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "广告";
                case "2":
                    return "分享";
                case "3":
                    return "发放";
                case "8":
                    return "购买";
                case "9":
                    return "兑换";
                default:
                    return "分享";
            }
        }

        /// <summary>
        /// A true value gives the first label. Null converts to false and gives the second.
        /// </summary>
        public string GetDiscountStatusName(object usageStatus)
        {
            return Convert.ToBoolean(usageStatus) ? "启用" : "禁用";
        }

        //批量删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // Each row's record id comes from its hidden field and is removed only if that
                // row's checkbox is checked.
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    // Only the record itself is removed here, and a log entry is written for each
                    // deleted row.
                    new UserShipperChargeAmountService().Remove(id);
                    //写入日志
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除优惠券"); //记录日志
                }
            }
            JscriptMsg("删除数据成功！", "companyAmount_list.aspx");
        }

        //设置分页数量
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
            // The redirect drops the query string, so the list reloads at page 1.
            Response.Redirect("companyAmount_list.aspx");
        }

        //获取每页数量
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A missing, non-numeric or non-positive cookie value falls back to the default.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out _pagesize))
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
