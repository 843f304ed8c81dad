/*
 * Shows a paged list of driver order award settings, newest first and without filters, with a
 * page-size box stored in a cookie. GetAreaName and GetCarName resolve a city id or a car-type id
 * to a name, or to null when nothing matches.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class orderbond_list : ManagePage
    {
        /// <summary>
        /// Key for both the page-size cookie and the Session entry.
        /// </summary>
        public string pageCode = "orderbond_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List< DriverAwardSettting> DriverAward=new List<DriverAwardSettting>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();

            }

        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int pageIndex = RENVENIX.Common.DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10); //每页数量
            // This local empty dictionary shadows the field and is what the query receives, so the
            // list is never filtered.
            Dictionary<string, string> searchDic = new Dictionary<string, string>();
            // Stores the field dictionary, which is also empty here, under this page's key in
            // Session.
            Session[pageCode] = this.searchDic;//将搜索条件保存
            RENVENIX.Repository.Page<DriverOrderAwardSetting> mapList = new DriverOrderAwardSettingService().Page(pageIndex, pageSize, searchDic, "ORDER BY createTime DESC");
            rptList.DataSource = mapList.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            String url = Common.Utils.CombUrlTxt("orderbond_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(pageSize, pageIndex, mapList.TotalItems, url, 8);
           

        }
        /// <summary>
        /// 根据城市城市
        /// </summary>
        public string GetAreaName(int id)
        {
            return new AreaService().getModelByCityId(id)?.name;
        }
        /// <summary>
        /// 根据id获取车型
        /// </summary>
        public string GetCarName(Guid id)
        {
            return new CarTypeDictionaryService().GetModel(id)?.name;
        }

        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Only a positive integer from the cookie is used; "0" or non-numeric text falls back
            // to the default of 10.
            if (int.TryParse(Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // Redirects whether or not the value was saved, so an invalid entry simply reloads at
            // page 1 with the old size.
            Response.Redirect("orderbond_list.aspx");
        }
    }
}
