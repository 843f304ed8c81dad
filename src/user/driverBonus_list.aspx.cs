/*
 * Lists monthly driver bonus figures with phone key, city and month filters, and exports them to
 * Excel. The filters live in searchDic, which is saved in Session under pageCode. Pager links can
 * then carry only a page number, and InitSearch restores everything else. BindData queries
 * DriverBonusService for one page plus a separate count. The export repeats the same filtering
 * with a single 10000-row page. The page size is kept in a cookie written by
 * txtPageNum_TextChanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.user
{
    public partial class driverbonus_list : ManagePage
    {
        /// <summary>
        /// The same key names the Session entry for the search criteria and the page-size cookie.
        /// </summary>
        public string pageCode = "driverbonus_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<UserDriverBondsDetailInfo> bonuslist = new List<UserDriverBondsDetailInfo>();
        /// <summary>
        /// Stays empty unless the area checkbox is checked, in which case it receives the city name
        /// looked up from searchDic["city"]; the empty value is passed to the service unchanged.
        /// </summary>
        private string cityName = string.Empty;
        /// <summary>
        /// Month filter in "yyyy-MM" form, taken from txtStar or defaulting to the current month.
        /// </summary>
        private string searchTime = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            //根据检索条件导出
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            // A hidden-field value of "0" is turned into "101001"; any other value, including
            // empty, is used as it stands.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            if (txtStar.Text != "")
            {
                searchTime = txtStar.Text;
            }
            else
            {
                searchTime = DateTime.Now.ToString("yyyy-MM");
            }
            int page = StringExt.ToInt(searchDic["page"], 1);
            // The export asks for page 1 only, so at most 10000 rows reach the spreadsheet.
            int pageSize = 10000; //每页数量
            // Saving here means the list shown after the export keeps the exported filter.
            Session[pageCode] = searchDic;
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    cityName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                }
            }
            int totalCount;
            List<UserDriverBondsDetailInfo> dataSource = new DriverBonusService().getUserListByDriverBondsInProc(txtKey.Text, pageSize, page, out totalCount, cityName, searchTime);
            //datasoure转成datatable
            var dt = new DataTable();
            // The column order must match the dr[0]..dr[5] indexes filled in the loop below.
            dt.Columns.Add("司机姓名");
            dt.Columns.Add("电话");
            dt.Columns.Add("城市");
            dt.Columns.Add("当月完成数量");
            dt.Columns.Add("五星订单");
            dt.Columns.Add("累计领取金额");


            foreach (var item in dataSource)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.city;
                dr[3] = item.finishedTotalOrderCount;
                dr[4] = item.finishedStartOrderCount;
                dr[5] = item.totalAmount;
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "司机奖励列表");
        }
        /// <summary>
        /// 搜索查询初始化查询
        /// </summary>
        private void InitSearch()
        {
            // With no saved criteria, LoadSearch builds a fresh dictionary from the still-empty
            // controls; otherwise the saved one is reused.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A "page" query value from a pager link overrides the saved page number, so the
                // other filters survive paging.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                //设置搜索值
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                // "check" is present only if the area box was checked when the search was saved.
                // In that case the city goes back into the hidden field; otherwise it goes into
                // the select.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                BindData();
            }
        }

        /// <summary>
        /// 搜索查询
        /// </summary>
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            // Every new search starts again from page 1.
            searchDic["page"] = "1";
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            searchDic["star"] = txtStar.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 查询数据并绑定
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("shipperTel", searchDic["key"]);
            }
            int page = StringExt.ToInt(searchDic["page"], 1);
            // Uses the cookie value when it is a positive integer, otherwise 10.
            int pageSize = GetPageSize(10); //每页数量

            //搜索判断地区查询
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    // Looks the city up by its numeric id, e.g. "101001" becomes 101001, and keeps
                    // only its name for the service call.
                    cityName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                }
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                searchTime = searchDic["star"];
            }
            else
            {
                searchTime = DateTime.Now.ToString("yyyy-MM");
            }
            int totalCount;

            // The pager total comes from this count with the same key, city and month, not from
            // the totalCount out value.
            int count = new DriverBonusService().GetListCount(txtKey.Text, cityName, searchTime);
            // txtKey.Text is used as the key; InitSearch fills it from the saved criteria before
            // calling this method.
            List<UserDriverBondsDetailInfo> dataSource = new DriverBonusService().getUserListByDriverBondsInProc(txtKey.Text, pageSize, page, out totalCount, cityName, searchTime);

            bonuslist = dataSource;
            txtPageNum.Text = pageSize.ToString();
            // The link template carries only the page number; the remaining criteria come back
            // from Session through InitSearch.
            string orderBy = Utils.CombUrlTxt("driverBonus_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, count, orderBy, 8);
        }
        /// <summary>
        /// 获取分页大小
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A cookie value of "25" gives 25. A missing value, "abc", or "0" falls back to the
            // default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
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
                    // Only positive sizes are stored; other input leaves the previous cookie
                    // unchanged.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // Redirecting forces a fresh GET, so Page_Load runs InitSearch and GetPageSize reads
            // the new cookie.
            Response.Redirect("driverBonus_list.aspx");
        }
    }
}
