/*
 * Lists member VIP groups a page at a time, newest createTime first, filtered by order type, car
 * type and city dropdowns. Page_Load fills the car type and city dropdowns once and calls BindData
 * on every request, so postbacks rebind with the current selections. BindData builds the filter
 * from non-empty selections, stores the filter state in Session under pageCode, binds the repeater
 * and renders the pager. The search button sets page 1 and binds again, and the row helpers turn a
 * group id into its distinct city and car type names.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class membergroupsetting_list : ManagePage
    {
        public string pageCode = "membergroupsetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Items are added only on the first load; on postbacks the dropdowns keep their
                // items and selections through view state.
                List<CarTypeDictionary> carDataList = new CarTypeDictionaryService().GetCarListByStatus();
                foreach (var caritem in carDataList)
                {
                    this.dllCartype.Items.Add(new ListItem()
                    {
                        Value = caritem.id.ToString(),
                        Text = caritem.name
                    });
                }
                // The city dropdown value is cityId and lists every area from GetList, while car
                // types come from the status-filtered list.
                var city = new AreaService().GetList();
                foreach (var item in city)
                {
                    this.ddlarea.Items.Add(new ListItem()
                    {
                        Value = item.cityId.ToString(),
                        Text = item.name
                    });
                }
            }
            // Runs on postbacks too, so a search click binds here first and again from LoadSearch
            // with page set to 1.
            BindData();
        }
        #region 查询
        private void LoadSearch()
        {
            // Records page 1 in the saved search, which BindData reads before the query string.
            searchDic["page"] = "1";
            Session[pageCode] = searchDic; //保存查询
            BindData();
        }
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        #endregion

        #region 初始化数据==================================
        public void BindData()
        {
            // The page index falls back to 1 when neither the search nor the query string has one.
            int pageIndex = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            Dictionary<string, string> search = new Dictionary<string, string>();
            // Each filter is read from its dropdown, and only a non-empty value becomes a
            // condition; with only a city chosen, search holds just "areaid".
            searchDic["ordertypes"] = ddlOrderType.SelectedValue;
            if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
            {
                ddlOrderType.SelectedValue = searchDic["ordertypes"];
                search.Add("ordertypes", searchDic["ordertypes"]);
            }

            searchDic["cartypeid"] = dllCartype.SelectedValue;
            if (!string.IsNullOrEmpty(searchDic["cartypeid"]))
            {
                dllCartype.SelectedValue = searchDic["cartypeid"];
                search.Add("cartypeid", searchDic["cartypeid"]);
            }

            searchDic["areaid"] = ddlarea.SelectedValue;
            if (!string.IsNullOrEmpty(searchDic["areaid"]))
            {
                ddlarea.SelectedValue = searchDic["areaid"];
                search.Add("areaid", searchDic["areaid"]);
            }
            // searchDic holds all three filter keys, empty or not, plus "page" after a search.
            Session[pageCode] = searchDic; //保存查询
            Page<UserVIPGroupSetting> groupinfo = new UserVIPGroupSettingService().Page(pageIndex, pageSize, search, " ORDER BY createTime DESC ");
            rptList.DataSource = groupinfo.Items;
            rptList.DataBind();

            txtPageNum.Text = pageSize.ToString();
            // Pager links carry the page in the query string, which BindData uses whenever
            // searchDic has no "page" entry.
            string pageUrl = Utils.CombUrlTxt("membergroupsetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, groupinfo.TotalItems, pageUrl, 8);
        }
        public string GetCityNameById(object id)
        {
            List<UserVIPGroupSettingCorrelation> listCorrelation = new UserVIPGroupSettingCorrelationService().GetListById(id);
            // One row per areaId, so a city linked to several car types or privileges is named
            // once.
            listCorrelation = listCorrelation.GroupBy(s => s.areaId).Select(r => r.First()).ToList();
            string result = string.Empty;
            string ids = string.Empty;
            List<CurrentClass> cCurrentClass = new List<CurrentClass>();
            foreach (var item in listCorrelation)
            {
                CurrentClass current = new CurrentClass();
                current.areaId = item.areaId;
                cCurrentClass.Add(current);
            }
            new AreaService().GetAreaNamesByIds(cCurrentClass, ref ids, ref result);
            return result.TrimEnd(',');
        }
        public string GetCarNameById(object id)
        {
            List<UserVIPGroupSettingCorrelation> listCorrelation = new UserVIPGroupSettingCorrelationService().GetListById(id);
            // Same reduction by carTypeId; the trimmed result reads like "X,Y".
            listCorrelation = listCorrelation.GroupBy(s => s.carTypeId).Select(r => r.First()).ToList();
            string result = string.Empty;
            string ids = string.Empty;
            List<CurrentClass> cCurrentClass = new List<CurrentClass>();
            foreach (var item in listCorrelation)
            {
                CurrentClass current = new CurrentClass();
                current.carTypeId = item.carTypeId.ToString();
                cCurrentClass.Add(current);
            }
            new CarTypeDictionaryService().GetCarTypeNameById(cCurrentClass, ref ids, ref result);
            return result.TrimEnd(',');
        }
        private int GetPageSize(int _default_size)
        {
            // Cookie values that are missing, non-numeric, zero or negative fall back to the
            // default of 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
        #endregion

        #region 保存每页显示数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only a positive whole number is stored; the redirect always follows and
                    // carries no page, so the list returns to page 1.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("membergroupsetting_list.aspx");
        }
        #endregion
    }
}
