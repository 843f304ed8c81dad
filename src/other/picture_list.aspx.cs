/*
 * Shows a paged list of pictures, newest first, on an admin page that first checks view
 * permission. Page_Load binds data only on the first request. BindData takes the page index from
 * the query string and the page size from a cookie (via GetPageSize), fills the repeater and
 * renders pager links. Changing the page-size box writes that cookie and redirects, so the next
 * BindData picks up the new size.
 */
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class picture_list : ManagePage
    {
        #region 页面属性
        public string pageCode = "picture_list";
        #endregion Page Property

        #region EventHandler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is bound.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion EventHandler

        public void BindData()
        {
            // Passes 1 to ToInt as the fallback when "page" is missing or not a number.
            int pageIndex = DTRequest.GetString("page").ToInt(1);
            int _pageSize;
            _pageSize = GetPageSize(10);//每页行数
            // Stays empty, so the service gets no filter conditions.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            Page<RENVENIX.Content.Model.Picture> ds = new PictureService().Page(pageIndex, _pageSize, dic, " order by createtime desc");
            rptList.DataSource = ds.Items;
            rptList.DataBind();
            txtPageNum.Text = _pageSize.ToString();

            string pageUrl = Utils.CombUrlTxt("picture_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, pageIndex, ds.TotalItems, pageUrl, 8);
        }

        public string GetAdSettingType(object type)
        {
            string typeStr = string.Empty;
            // Type 1 maps to rich text; 2 and every other value map to H5 page.
            switch (type.ToString().ToInt())
            {
                case 1:
                    typeStr = "富文本信息";
                    break;
                case 2:
                    typeStr = "H5页面";
                    break;
                default:
                    typeStr = "H5页面";
                    break;
            }

            return typeStr;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // Zero, negative or non-numeric input leaves the cookie as it was, but the
                // redirect still happens.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect drops the query string, so the list reopens at page 1.
            Response.Redirect("picture_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int _pagesize;

            // A missing, non-numeric or non-positive cookie falls back to the default, which
            // BindData sets to 10.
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
