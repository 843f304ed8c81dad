/*
 * Paged admin list of order dictionary entries, filtered by the "type" query value, with bulk
 * delete and a page size remembered in a cookie. BindData takes the page number from the query and
 * the size from GetPageSize. Both the delete and the size change end by sending the browser back
 * to the list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other
{
    public partial class orderSetDictionaryInfo_list : ManagePage
    {
        public string pageCode = "orderSetDictionaryInfo_list";

        protected void Page_Load(object sender, EventArgs e)
        {
            // View permission is checked on every request, before any data is bound.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            var type = DTRequest.GetString("type");


            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            var type = DTRequest.GetString("type");

            int page = DTRequest.GetString("page").ToInt(1);
            int limit = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // The empty dictionary and empty string add no filters or ordering beyond the type.
            Repository.Page<OrderDictionary> list = new RENVENIX.Content.Service.OrderDictionaryService().Page(page, limit, dic, "",type);
            rptList.DataSource = list.Items;
            rptList.DataBind();
            txtPageNum.Text = limit.ToString();

            // "__id__" is the slot filled with each page number; the type is URL-encoded so that
            // paging keeps the same filter.
            string pageUrl = Utils.CombUrlTxt("orderSetDictionaryInfo_list.aspx", "page={0}&type={1}", "__id__", HttpUtility.UrlEncode(type));
            PageContent.InnerHtml = Utils.OutPageList(limit, page, list.TotalItems, pageUrl, 8);
        }



        //删除信息
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each row keeps its id in hidHd-free hidden field hidId and a checkbox chkId; every
            // checked row is removed and logged separately.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox rpb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (rpb.Checked)
                {
                    new RENVENIX.Content.Service.OrderDictionaryService().Remove(id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除订单常规项");
                }
            }

            JscriptMsg("删除数据成功！", "orderSetDictionaryInfo_list.aspx");
        }


        //设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int retval;
            if (int.TryParse(txtPageNum.Text.Trim(), out retval))
            {
                // Only positive whole numbers are stored; other input leaves the cookie as it was,
                // and the redirect reloads the list either way.
                if (retval > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", retval.ToString(), 14400);
            }
            Response.Redirect("orderSetDictionaryInfo_list.aspx");
        }

        /// <summary>
        /// Returns the cookie value when it parses to a positive int, otherwise the default; for
        /// the call in BindData, "25" gives 25, while "0" or "abc" give 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int cookie;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out cookie))
            {
                if (cookie > 0)
                    return cookie;
            }
            return _default_size;
        }
    }
}
