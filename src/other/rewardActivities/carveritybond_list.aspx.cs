/*
 * Lists driver award records from DriverAwardRecordService.GetAgreeApplyList, filtered by phone
 * number, by month and optionally by city, and exports the same matches to a spreadsheet. The
 * filter values live in a dictionary in Session under pageCode. LoadSearch fills that dictionary
 * from the controls; on a later first request, InitSearch puts the values back into the controls
 * before binding. BindData stores the page of results in the DriverAward field and writes the
 * pager. btnExport_Click rebuilds the filters from the current controls, fetches every match and
 * hands a DataTable to ExportExcel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.rewardActivities
{
    public partial class carveritybond_list : ManagePage
    {
        public string pageCode = "carveritybond_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<DriverAwardRecord> DriverAward = new List<DriverAwardRecord>();

        /// <summary>
        /// Set only while the city filter applies, from the looked-up city's name.
        /// </summary>
        string cityName = string.Empty;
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
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // "tel", "city" and "star" are read without a ContainsKey check; LoadSearch always
                // writes them, while "check" is only written when the box is ticked.
                txtKey.Text = searchDic["tel"];
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    // The checkbox must be ticked before BindData runs, because BindData reads the
                    // checkbox itself, not "check", to decide on the city filter.
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    // Without the check, the stored city only restores the visible city list and
                    // adds no filter.
                    selCity.Value = searchDic["city"];
                }

                txtStar.Text = searchDic["star"];
                BindData();

            }
        }

        private void LoadSearch()
        {
            searchDic["tel"] = txtKey.Text;
            searchDic["page"] = "1";
            // A hidden city of "0" is stored as the fixed code 101001 instead.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;

            // searchDic is a new dictionary whenever LoadSearch runs, so an unticked box leaves
            // "check" absent rather than set to another value.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }

            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            Dictionary<string, string> whereData = new Dictionary<string, string> { };
            if (!string.IsNullOrEmpty(searchDic["tel"]))
            {
                whereData.Add("tel", searchDic["tel"]);
            }
            // The page number comes from searchDic, which LoadSearch resets to 1 and InitSearch
            // takes from the query string when one is given.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量

            if (!string.IsNullOrEmpty(searchDic["city"]))
            {
                if (searchDic["city"] != "0")
                {
                    if (isCheckArea.Checked)
                    {
                        // The city code is converted to an int, and the city's name, not its code,
                        // goes into the "remark" filter.
                        City cItem = new CityService().GetModel(StringExt.ToInt(searchDic["city"]));
                        cityName = cItem.name;
                        whereData.Add("remark", cityName);
                    }

                }
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["star"], out s);

                // Only year and month are passed, so any day picked selects its whole month; text
                // that isn't a date becomes "0001-01".
                whereData.Add("star", s.ToString("yyyy-MM"));
            }

            Page<DriverAwardRecord> dataList = new DriverAwardRecordService().GetAgreeApplyList(pageIndex, pageSize, whereData, " order by createtime desc");

            DriverAward = dataList.Items;
            txtPageNum.Text = pageSize.ToString();

            string pageUrl = Utils.CombUrlTxt("carveritybond_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dataList.TotalItems, pageUrl, 8);

        }

        /// <summary>
        /// Export applies the same filters as the list and fetches every match, not just one page.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Falls back to the field's own dictionary when Session has none, then overwrites the
            // filters with the controls' current values, so the export follows what is on screen,
            // not the last search.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            Dictionary<string, string> whereData = new Dictionary<string, string> { };
            searchDic["page"] = "1";
            searchDic["tel"] = txtKey.Text;
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            if (!string.IsNullOrEmpty(searchDic["tel"]))
            {
                whereData.Add("tel", searchDic["tel"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["star"], out s);
                whereData.Add("star", s.ToString("yyyy-MM"));
            }

            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量
            Session[pageCode] = searchDic;

            if (!string.IsNullOrEmpty(searchDic["city"]))
            {
                if (searchDic["city"] != "0")
                {
                    // The posted checkbox state decides the city filter here; searchDic["check"]
                    // is not updated.
                    if (isCheckArea.Checked)
                    {
                        City cItem = new CityService().GetModel(StringExt.ToInt(searchDic["city"]));
                        // Filters by the city's name in "remark", as the list does.
                        cityName = cItem.name;
                        whereData.Add("remark", cityName);
                    }

                }
            }

            Page<DriverAwardRecord> dataList = new DriverAwardRecordService().GetAgreeApplyList(pageIndex, pageSize, whereData, " order by createtime desc");
            // With 35 matches and a page size of 10, the second call asks for page 1 with 35 rows
            // and so gets them all; at or below the page size, the first call already holds every
            // match.
            if (dataList.TotalItems > pageSize)
            {
                dataList = new DriverAwardRecordService().GetAgreeApplyList(pageIndex, dataList.TotalItems, whereData, " order by createtime desc");
            }
            System.Data.DataTable dt = new DataTable();

            //column列 columns列集合
            dt.Columns.Add("司机姓名");//添加列名
            dt.Columns.Add("电话");//添加列名
            dt.Columns.Add("城市");
            dt.Columns.Add("领取金额");
            dt.Columns.Add("领取时间");

            foreach (DriverAwardRecord item in dataList.Items)
            {
                DataRow dr = dt.NewRow();//定义一个行
                dr[0] = item.name;
                dr[1] = item.tel;
                // Each row's city column comes from GetDriverCurrentArea, given the record's user
                // id.
                dr[2] = GetDriverCurrentArea(item.userId);
                dr[3] = item.awardAmount;
                dr[4] = item.dealTime;
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "司机车贴奖励列表");
        }

        /// <summary>
        /// 获取司机所属城市
        /// </summary>
        public string GetDriverCity(string id)
        {
            return new UserBusinessService().GetById(id).city;
        }

        /// <summary>
        /// 读取分页数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // A positive size is saved to the cookie GetPageSize reads, anything else is
                // ignored, and the redirect reloads the list from Session at the stored page.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("carveritybond_list.aspx");
        }
    }
}
