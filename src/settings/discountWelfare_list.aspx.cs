/*
 * Lists discount welfare entries one page at a time, newest first by createTime, and deletes the
 * rows whose checkbox is ticked. There is no filter, and the page size comes from a cookie written
 * when the page-size box changes, falling back to 10. GetTypeName and GetDiscountStatusName turn
 * stored codes into display text.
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
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.settings
{
    public partial class discountWelfare_list : ManagePage
    {
        public string pageCode = "discountWelfare_list";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, postbacks included, needs view permission for this page code.
            ChkAdminLevel(pageCode, ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            int pageIndex = DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            var whereArr = new Dictionary<string, string>();
            // Passes an empty filter and orders by createTime descending.
            var dt = new DiscountService().PageWelfare(pageIndex, pageSize, whereArr, "order by createTime desc");

            this.rptList.DataSource = dt.Items;
            this.rptList.DataBind();

            txtPageNum.Text = pageSize.ToString();
            //绑定页码
            string pageUrl = Utils.CombUrlTxt("discountWelfare_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dt.TotalItems, pageUrl, 8);
        }

        public string GetTypeName(string type)
        {
            // Codes 1, 2, 3, 8 and 9 map to their own labels; any other code, including null,
            // falls to the default, which gives the same label as 2.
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

        public string GetDiscountStatusName(object type)
        {
            // Any value that Convert.ToBoolean reads as true shows as enabled; null reads as false
            // and shows as disabled.
            return Convert.ToBoolean(type) ? "启用" : "禁用";
        }

        //删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // Deleting needs delete permission. Each ticked row is removed by its hidden id and
            // logged once, and the success message shows even when no row was ticked.
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string _id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    new DiscountService().Remove(_id);
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除优惠券");
                }
            }
            JscriptMsg("删除数据成功！", "discountWelfare_list.aspx");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is stored; the redirect reloads the list so that GetPageSize
            // reads the new cookie.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("discountWelfare_list.aspx");
        }


        //获得页面条数
        private int GetPageSize(int _default_size)
        {
            int _size;
            // Returns the cookie value when it is a positive integer, otherwise the default; for
            // example, a cookie of -5 gives BindData 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _size))
            {
                if (_size > 0)
                {
                    return _size;
                }
            }
            return _default_size;
        }
    }
}
