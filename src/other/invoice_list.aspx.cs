/*
 * Lists invoices in the admin area, filtered by keyword, city and date range, shows the total
 * amount and exports matches to a spreadsheet. Filters live in searchDic. LoadSearch fills it from
 * the form controls and stores it in Session under pageCode, and InitSearch restores it on a later
 * visit or pager link instead of rereading the form. Both paths end in BindData, which turns
 * searchDic into a where dictionary for InvoiceService and renders the repeater and pager. Page
 * size comes from a cookie that txtPageNum_TextChanged writes and GetPageSize reads.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class invoice_list : ManagePage
    {
        /// <summary>
        /// Used as the permission code for ChkAdminLevel, the Session key for saved filters and the
        /// cookie name for the page size.
        /// </summary>
        public string pageCode = "invoice_list";
        /// <summary>
        /// Keys used are page, keywords, city, check, star and end; BindData reads keywords and
        /// city without ContainsKey, so both must be set before it runs.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Set by BindData from every matching invoice, not just the rows on the current page.
        /// </summary>
        public decimal totalAmount = 0.0M;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {                
                InitSearch();               
                // The null-conditional avoids a throw when GetAdminInfo returns null; the hidden
                // field then gets null.
                hidValue.Value = GetAdminInfo()?.user_name;
            }
        }
        private void InitSearch()
        {
            // First visit in this session: build the filters from the form's initial values, save
            // them and bind.
            if (Session[pageCode] == null)
            {               
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page number in the query string overrides the saved one, so a pager link with
                // page=3 shows page 3 with the saved filters.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // Keywords and city are read without ContainsKey because LoadSearch always writes
                // them; check, star and end are optional keys.
                txtKey.Text = searchDic["keywords"];
                // The saved city goes to the hidden field when area filtering was ticked,
                // otherwise to the visible select.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                BindData();               
            }
        }


        public void BindData()
        {

            // The saved page wins over the query string; ToInt(1) is given 1 as its argument.
            int pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int pageSize = GetPageSize(10);
            var where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["keywords"]))
            {
                where.Add("keywords", searchDic["keywords"]);
            }
            // Empty or 0 means no city. Even with a city saved, it is applied only while the
            // checkbox is ticked, and the id is turned into a city name through CityService, so
            // the service receives a name.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    string name = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    where.Add("city", name);
                }                
            }
            // The parsed date is passed on as a DateTime string rather than the raw text from the
            // box.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["star"], out s);
                where.Add("star", s.ToString());
            }
            // One day is added, so an end of day 5 becomes midnight of day 6, covering the whole
            // of day 5 as an upper bound.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["end"], out s);
                where.Add("end", s.AddDays(1).ToString());
            }

            // Uses the same where as the page query, so the total covers all matches.
            totalAmount = new InvoiceService().GetTotalAmount(where);

            var result = new InvoiceService().Page(pageIndex, pageSize, where, " order by createtime desc");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            
            //绑定页码
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("invoice_list.aspx", "page={0}", "__id__");
            // Pager links point back to this page with a page parameter, which InitSearch copies
            // into the saved filters on the next load.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Export uses only the two date boxes, writes them back into searchDic and ignores keyword
        /// and city. The Columns.Add order fixes the header order of the output.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            var where = new Dictionary<string, string>();
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["star"], out s);
                where.Add("star", s.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["end"], out s);
                where.Add("end", s.AddDays(1).ToString());
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("发票抬头");
            dt.Columns.Add("发票类型");
            dt.Columns.Add("发票内容");
            dt.Columns.Add("发票种类");
            dt.Columns.Add("发票总额(元)");
            dt.Columns.Add("收件人");
            dt.Columns.Add("联系电话");
            dt.Columns.Add("收件地址");
            dt.Columns.Add("发票申请时间");
            dt.Columns.Add("处理发票时间");
            dt.Columns.Add("状态");
            dt.Columns.Add("备注");
            // Page 1 with int.MaxValue rows returns every matching invoice in one query, newest
            // first.
            var invoiceList = new InvoiceService().Page(1, int.MaxValue, where, " order by createtime desc").Items;
            foreach (var item in invoiceList)
            {

                // Indexes 0 to 11 must follow the order of the Columns.Add calls above.
                DataRow dr = dt.NewRow();
                dr[0] = item.title;
                dr[1] = GetInvoiceTypeName(item.type.ToString());
                dr[2] = item.content;
                dr[3] = GetInvoiceCategoryname(item.category);
                dr[4] = item.amount;
                dr[5] = item.userName;
                dr[6] = item.userTel;
                dr[7] = item.userAddress;
                dr[8] = item.createTime;
                dr[9] = item.dealTime;
                dr[10] = GetInvoiceStatusName(item.status.ToString());
                dr[11] = item.remark;
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "示例企业发票");
        }



        /// <summary>
        /// Only status 2 counts as processed (已处理); every other value, empty included, shows as
        /// unprocessed.
        /// </summary>
        public string GetInvoiceStatusName(string status)
        {
            switch (status)
            {
                case "2":
                    return "已处理";
                default:
                    return "未处理";
            }
        }

        /// <summary>
        /// Type 1 is company (公司); any other value is personal.
        /// </summary>
        public string GetInvoiceTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "公司";
                default:
                    return "个人";
            }
        }

        /// <summary>
        /// Takes an object so it can be fed straight from bound data. Null gives an empty string, 1
        /// gives paper, and 2 or any other value gives electronic.
        /// </summary>
        public string GetInvoiceCategoryname(object type)
        {
            if (type != null)
            {
                switch (type.ToString())
                {
                    case "1":
                        return "纸质发票";
                    case "2":
                        return "电子发票";
                    default:
                        return "电子发票";
                }
            }
            return "";

        }

        /// <summary>
        /// Only a positive integer is stored. The redirect happens either way, and the reload
        /// restores the filters from Session.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _PageSize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _PageSize))
            {
                if (_PageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _PageSize.ToString(), 14400);
                }
            }
            Response.Redirect("invoice_list.aspx");
        }

        /// <summary>
        /// A missing, non-numeric, zero or negative cookie gives the default: "25" gives 25, while
        /// "abc" gives the 10 that BindData passes.
        /// </summary>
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

        /// <summary>
        /// A new search restarts at page 1 and replaces the saved filters.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        private void LoadSearch()
        {
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["page"] = "1";
            searchDic["keywords"] = txtKey.Text.Trim();
            // Hidden-field value 0 is replaced by a fixed city id; other values are trimmed.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value.Trim();
            // The check key is written only when ticked. InitSearch uses it to restore the
            // checkbox, while BindData reads the checkbox itself.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            // Saved before binding, so pager links and return visits get these filters back.
            Session[pageCode] = searchDic;
            BindData();
        }
    }
}
