/*
 * Lists group car orders with status, car type and keyword filters, a page at a time, from
 * OrderGroupService, and exports orders to Excel. The export button is hidden for admins whose
 * user name does not contain "admin". As on the income page, the search criteria are kept in
 * Session under pageCode and the page size in a cookie. Export ignores the filters and takes the
 * first 10000 orders, newest first.
 */
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class cargrouporder_list : ManagePage
    {
        public string pageCode = "cargrouporder_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the button stays hidden.
            // String.Contains is ordinal and case-sensitive: "sysadmin" passes, "Admin" does not.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                InitSearch();           
            }
        }

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
                return;
            }
            // The keys "status", "car" and "key" are read directly; LoadSearch always writes all
            // three before saving.
            searchDic = Session[pageCode] as Dictionary<string, string>;
            string curPage = DTRequest.GetString("page");
            if (!string.IsNullOrEmpty(curPage))
            {
                searchDic["page"] = curPage;
            }
            ddlStatus.SelectedValue = searchDic["status"];
            ddlCar.SelectedValue = searchDic["car"];
            txtKey.Text = searchDic["key"];
            BindData();
        }

        private void LoadSearch()
        {
            //查询状态
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// Holds the current page's orders once BindData has run; it is an empty list before that.
        /// </summary>
        public List<OrderGroup> orderList = new List<OrderGroup>();
        public void BindData()
        {
            // The page index comes from the saved dictionary; InitSearch has already copied any
            // "page" query value into it.
            int pageindex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10);
            //查询条件
            Dictionary<string, string> search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                search.Add("remark", searchDic["key"]);
            }

            // Only a status that converts to 0 or more adds a filter, so "-1" means no status
            // filter. The car check below works the same way.
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                search.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["car"]) > -1)
            {
                search.Add("carType", searchDic["car"]);
            }
        
            // The pager below uses page.TotalItems, so the number of links reflects every match,
            // not just this page.
            Page<OrderGroup> page = new OrderGroupService().Page(pageindex, pageSize, search,
                     " order by createTime desc");

            txtPageNum.Text = pageSize.ToString();
            orderList = page.Items;

            string pageUrl = Utils.CombUrlTxt("cargrouporder_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageindex, page.TotalItems, pageUrl, 8);

        }

        //查询按钮
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 增加车队订单
        /// </summary>
        protected void btnAddOrder_Click(object sender, EventArgs e)
        {
            // Server.Transfer runs the edit page on the server, so the browser URL stays on this
            // list.
            Server.Transfer("../other/addorder_edit.aspx");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageNum;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageNum))
            {
                if (_pageNum > 0)
                {
                    // Invalid or non-positive input leaves the cookie as it was; the redirect then
                    // rebinds from the saved search.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageNum.ToString(), 14400);
                }
            }
            Response.Redirect("cargrouporder_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int _pageSize;
            // A missing, non-numeric or non-positive cookie value falls back to _default_size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    return _pageSize;
                }
            }
            return _default_size;
        }
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> search = new Dictionary<string, string>();
            // The empty dictionary means no filters. Page 1 with size 10000 caps the export at the
            // 10000 newest orders.
            Page<OrderGroup> page = new OrderGroupService().Page(1, 10000, search,
                     " order by createTime desc");
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("城市");
            dtResult.Columns.Add("始发地");
            dtResult.Columns.Add("目的地");
            dtResult.Columns.Add("用车类型");
            dtResult.Columns.Add("用车数量");
            dtResult.Columns.Add("价格");
            dtResult.Columns.Add("进度");
            dtResult.Columns.Add("状态");
            dtResult.Columns.Add("开始时间");
            dtResult.Columns.Add("备注");
            foreach (var item in page.Items)
            {
                DataRow dr = dtResult.NewRow();
                dr[0] = item.areaName;
                dr[1] = item.startAddress;
                dr[2] = item.endAddress;
                dr[3] = GetCarName( item.carType);
                dr[4] = item.carCount;
                dr[5] = item.totalAmount;
                // Progress is written as pushStatus over carCount, e.g. 3 and 5 give "3/5".
                dr[6] = item.pushStatus+"/"+item.carCount;
                dr[7] = GetOrderGroupStatusName(item.status);
                dr[8] = item.createTime;
                dr[9] = item.remark;
                dtResult.Rows.Add(dr);
            }                   
            ExportExcel(dtResult, "车队订单列表");
        }
    }
}
