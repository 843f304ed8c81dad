/*
 * Lists discount records, newest createTime first, in a paged repeater, deletes the checked rows
 * and keeps a page size in a cookie named by pageCode. It follows the car list's flow: a
 * permission check, binding only on the first request so postbacks keep row state, and a redirect
 * after a size change so the next GET rebinds. GetTypeName and GetDiscountStatusName turn stored
 * values into display labels.
 */
namespace RENVENIX.Web.admin.settings
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using RENVENIX.Common;
	using RENVENIX.Content;
	using RENVENIX.Content.Model;
	using RENVENIX.Repository;
	using RENVENIX.Content.Service;

	public partial class discount_list : ManagePage
	{
		public string pageCode = "discount_list";
		protected void Page_Load( object sender,EventArgs e )
		{
			ChkAdminLevel( pageCode , DTEnums.ActionEnum.View.ToString() );
			if( !IsPostBack )
			{
				BindData();
			}
		}

		#region 数据绑定================================
		public void BindData()
		{
            int currentPage = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> strWhere = new Dictionary<string, string>();

            // A new DiscountService is created for this query, and the order clause is passed as a
            // text fragment.
            Page<Discount> page = new DiscountService().Page(currentPage, pageSize, strWhere, "order by createTime desc");
            rptList.DataSource = page.Items;
            rptList.DataBind();

            this.txtPageNum.Text = pageSize.ToString();

            string pageurl = Utils.CombUrlTxt("discount_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, currentPage, page.TotalItems, pageurl, 8);
		}
		#endregion

        public string GetTypeName(string type)
        {
            // Codes 1, 2, 3, 8 and 9 have their own labels, and any other value, null included,
            // reaches the default and shows the same label as code 2.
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
        public string GetDiscountStatusName(object enable)
        {
            // Convert.ToBoolean gives false for null, so a missing value shows the second label; a
            // string that is not a boolean word throws.
            bool IsShow = Convert.ToBoolean(enable);
            if (IsShow)
            {
                return "启用";
            }
            else
            {
                return "禁用";
            }

        }

		#region 批量删除数据==============================
		protected void btnDelele_Click( object sender,EventArgs e )
		{
			ChkAdminLevel( pageCode , DTEnums.ActionEnum.Delete.ToString() );
			for( int i = 0 ; i < rptList.Items.Count ; i++ )
			{
				string id = ( ( HiddenField )rptList.Items[ i ].FindControl( "hidId" ) ).Value;
				CheckBox cb = ( CheckBox )rptList.Items[ i ].FindControl( "chkId" );
				if( cb.Checked )
				{
					// Each checked row gets its own service instance, Remove call and log entry.
					new DiscountService().Remove(id);
					AddAdminLog( RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString() , "删除优惠券" );
				}
			}
			JscriptMsg( "删除数据成功！","discount_list.aspx" );
		}
		#endregion

		//==================================

		protected void txtPageNum_TextChanged(object sender, EventArgs e)
		{
			int _pagesize;
			if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
			{
				if (_pagesize > 0)
				{
					// Only a positive integer is stored, and anything else leaves the old cookie.
					// The redirect below drops the page query value, so the list reloads through a
					// fresh GET.
					Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
				}
			}
			Response.Redirect("discount_list.aspx");
		}
		//获得当前页面客户端的cookie
		private int GetPageSize(int _default_size)
		{
			int _cookie_size;
			if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
			{
				if (_cookie_size > 0)
					return _cookie_size;
			}
			return _default_size;
		}
		//==================================
	}
}
