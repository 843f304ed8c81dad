/*
 * Lists car-type area settings one page at a time, with an optional search key that filters on
 * areaId, and deletes the rows whose checkbox is ticked. The page size comes from a cookie written
 * when the page-size box changes and falls back to 10; the page number comes from the page query
 * value. BindData builds the filter, stores the search dictionary in session, binds the repeater
 * and renders the pager.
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
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.settings
{
    public partial class carTypearea_list : ManagePage
    {
        public string pageCode = "carTypearea_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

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
            Dictionary<string, string> whereArr = new Dictionary<string, string>();
            searchDic["key"] = txtKey.Text;
            // An empty key leaves the filter empty, so all settings are listed.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                this.txtKey.Text = searchDic["key"];
                whereArr.Add("areaId", searchDic["key"]);
            }
            // The search dictionary is kept in session under the page code.
            Session[pageCode] = searchDic;
            var dt = new CarAreaSettingService().Page(pageIndex, pageSize, whereArr, ""); 
            this.rptList.DataSource = dt.Items;
            this.rptList.DataBind();

            txtPageNum.Text = pageSize.ToString();
            //绑定页码
            string pageUrl = Utils.CombUrlTxt("carTypearea_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dt.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Status 1 reads as enabled; any other value, including 0, reads as disabled. A null value
        /// throws on ToString.
        /// </summary>
        public string GetAreaStatusName(object type)
        {
            switch (type.ToString())
            {
                case "1":
                    return "启用";
                default:
                    return "禁用";
            }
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
                    new CarAreaSettingService().Remove(_id);
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除车型地区");
                }
            }
            JscriptMsg("删除数据成功！", "carTypearea_list.aspx");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is stored and anything else is ignored; the redirect reloads
            // the list so that GetPageSize reads the new cookie.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("carTypearea_list.aspx");
        }


        //获得页面条数
        private int GetPageSize(int _default_size)
        {
            // Returns the cookie value when it is a positive integer, otherwise the default; for
            // example, a cookie of 0 or abc gives BindData 10.
            int _size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _size))
            {
                if (_size > 0)
                {
                    return _size;
                }
            }
            return _default_size;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with the current search box; the page number still comes from the query
            // string.
            BindData();
        }
    }
}
