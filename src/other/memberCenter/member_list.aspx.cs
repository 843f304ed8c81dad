/*
 * Searches and pages VIP user records and exports award records to Excel, filtering both by phone,
 * city area, date range, car type and vip type. The search criteria live in a string dictionary
 * saved in session under the page code, so a return to the page restores the last search together
 * with the page number from the query string. LoadSearch reads the criteria from the controls and
 * InitSearch reads them from session; both end in BindData, which turns them into service filter
 * keys and also sets the VIP count and amount totals. The export rebuilds the same filters with
 * its own copy of that logic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.memberCenter
{
    /// <summary>
    /// member_list 的摘要说明
    /// </summary>
    public partial class member_list : ManagePage
    {
        public string pageCode = "member_list"; // 每页分页标记
        /// <summary>
        /// LoadSearch and the export fill key, page, city, star, end, cartype and viptype, which
        /// InitSearch and BindData read by index; check alone is optional and is tested with
        /// ContainsKey.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();// 查询条件
        public List<UserVIPSettingCorrelation> UserVIPSetting = new List<UserVIPSettingCorrelation>();
        private string cityName = string.Empty;
        /// <summary>
        /// Set by BindData from the same filters as the paged query.
        /// </summary>
        public int totalUserVipCount = 0;
        public int totalSumAmount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this; the search button binds and the page size box redirects on
            // their own.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 加载搜索条件
        /// </summary>
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            // A new search always starts from page 1.
            searchDic["page"] = "1";
            // A hidden city value of "0" is stored as "101001" instead.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["viptype"] = ddlVipType.SelectedValue;
            // searchDic starts empty on each request, so an unticked box leaves the check key out
            // entirely.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            // Saved before binding, so a later visit, such as through a pager link, restores this
            // search.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 初始化分页信息.
        /// </summary>
        private void InitSearch()
        {
            // The first visit in a session has no saved search, so the criteria come from the
            // controls at their initial values and are then saved.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A pager link supplies page, which overrides the saved page; without it the saved
                // page is shown again.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }

                txtKey.Text = searchDic["key"];
                // The checkbox must be restored before BindData, which reads isCheckArea itself
                // rather than the check key.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                // The car type list has to be bound before its saved value can be selected.
                this.DropDownListBind();
                if (searchDic.ContainsKey("cartype"))
                {
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("viptype"))
                {
                    ddlVipType.SelectedIndex = ddlVipType.Items.IndexOf(ddlVipType.Items.FindByValue(searchDic["viptype"]));
                }
                BindData();
            }
        }

        /// <summary>
        /// 加载会员列表
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> searchKeyValue = new Dictionary<string, string>();
            // A phone number key is turned into a user id; with no matching user, Guid.Empty is
            // sent as the user id filter.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                var userId = new UserBusinessService().GetByTel(searchDic["key"]);
                string userIdStr = userId != null ? userId.id.ToString() : System.Guid.Empty.ToString();
                searchKeyValue.Add("userId", userIdStr);
            }
            // The page number comes from the dictionary, which a search resets to 1 and InitSearch
            // sets from the pager link.
            int page = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10);
            Manager currentUser = ManagerUtils.GetCurrentUser();
            if (isCheckArea.Checked) // 勾选指定区域
            {
                // The city filter applies only to a real selection, skipping empty, "0" and the
                // placeholder text "请选择".
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    var city = new CityService().GetModel(StringExt.ToInt(searchDic["city"]));
                    string strcity = city.name;
                    // When the manager has an area, a city inside it filters by name while a city
                    // outside it sends mycity "1"; with no manager area the city filters by name.
                    if (!string.IsNullOrEmpty(currentUser.areaname)) // 如果当前登录账号区域不为空
                    {
                        if (currentUser.areaname.Contains(strcity))
                        {
                            // The last character of the city name is dropped before it is sent, so
                            // a four-character name is sent as its first three.
                            searchKeyValue.Add("userids", strcity.Substring(0, strcity.Length - 1));
                        }
                        else
                        {
                            searchKeyValue.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        searchKeyValue.Add("userids", strcity.Substring(0, strcity.Length - 1));
                    }

                }
            }
            else if (!string.IsNullOrEmpty(currentUser.areaname))
            {
                // With the area box unticked, a manager who has an area is limited to it through
                // mycity.
                searchKeyValue.Add("mycity", currentUser.areaname);
            }
            // Only a start date that parses adds a star filter; text that does not parse adds
            // nothing.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                //时间格式有误时，使当前时间
                if (!DateTime.TryParse(searchDic["star"], out var result))
                {
                    result = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out var dt);
                    searchKeyValue.Add("star", dt.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                // An entered end date is sent as midnight of the next day, so times during the end
                // day come before it.
                if (DateTime.TryParse(searchDic["end"], out var result))
                {
                    DateTime.TryParse(searchDic["end"], out var dt);
                    searchKeyValue.Add("end", dt.AddDays(1).ToString());
                }
            }
            // The placeholder item's value is Guid.Empty, and a list not yet bound gives an empty
            // value, so neither adds a filter; a chosen id is sent as that car type's code.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals(System.Guid.Empty.ToString()))
            {
                var cardt = new CarTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["cartype"]))?.code;
                searchKeyValue.Add("cartype", cardt.ToString());
            }
            if (searchDic.ContainsKey("viptype") && !searchDic["viptype"].Equals("-1"))
            {
                searchKeyValue.Add("viptype", searchDic["viptype"].ToString());
            }
            // The totals are computed from the same searchKeyValue as the page.
            totalUserVipCount = new UserBusinessService().GetPlatformUserVipCount(searchKeyValue);
            totalSumAmount = new UserBusinessService().totalSumAmount(searchKeyValue);
            var result1 = new UserVIPSettingCorrelationService().Page(page, pageSize, searchKeyValue, "order by createtime desc");
            this.UserVIPSetting = result1.Items;
            txtPageNum.Text = pageSize.ToString();

            // The pager URL holds no filters, since they come back from session; only page is
            // added.
            string pageUrl = Utils.CombUrlTxt("member_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result1.TotalItems, pageUrl, 8);
            // The car type list is bound after the query; the rebind keeps the selected value
            // restored above.
            this.DropDownListBind();
        }

        /// <summary>
        /// 根据userid获取登录用户name
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDeviceNameByUserid(string id)
        {
            // Each lookup method fetches the user by id on its own call, so a row using several of
            // them queries the user several times; a missing user gives null.
            var result = new UserBusinessService().GetById(id);
            if (result == null)
            {
                return null;
            }
            return result.name;
        }
        /// <summary>
        /// 根据userid获取登录用户phone
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDeviceTelByUserid(string id)
        {
            var result = new UserBusinessService().GetById(id);
            if (result == null)
            {
                return null;
            }
            return result.tel;
        }
        /// <summary>
        /// 根据userid获取登录用户carNo
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDevicebrandByUserid(string id)
        {
            var result = new UserBusinessService().GetById(id);
            if (result == null)
            {
                return null;
            }
            return result.carNo;
        }
        /// <summary>
        /// 根据userid获取创建时间
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DateTime GetDeviceTimeByUserid(string id)
        {
            var result = new UserBusinessService().GetById(id);
            if (result == null)
            {
                // A missing user shows the current time instead of a creation time.
                return DateTime.Now;
            }
            return result.createTime;
        }

        /// <summary>
        /// 根据userid获取领取汽车类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDeviceCarTypeByUserid(string id)
        {
            // The user's car type code is mapped to the name in the car type dictionary; no match
            // gives null.
            var carType = new UserBusinessService().GetById(id)?.carType;
            var result = new CarTypeDictionaryService().GetModelByCarCode(carType.ToString());
            if (result == null)
            {
                return null;
            }
            return result.name;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The criteria are read from the controls and saved to session as in LoadSearch, so
            // the list shows this search when it is next restored.
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["viptype"] = ddlVipType.SelectedValue;
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[pageCode] = searchDic;
            Dictionary<string, string> searchKeyValue = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                var userId = new UserBusinessService().GetByTel(searchDic["key"]);
                string userIdStr = userId != null ? userId.id.ToString() : System.Guid.Empty.ToString();
                searchKeyValue.Add("userId", userIdStr);
            }
            int page = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = 5000000;
            Manager currentUser = ManagerUtils.GetCurrentUser();
            if (isCheckArea.Checked) // 勾选指定区域
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    var city = new CityService().GetModel(StringExt.ToInt(searchDic["city"]));
                    string strcity = city.name;
                    if (!string.IsNullOrEmpty(currentUser.areaname)) // 如果当前登录账号区域不为空
                    {
                        if (currentUser.areaname.Contains(strcity))
                        {
                            searchKeyValue.Add("userids", strcity.Substring(0, strcity.Length - 1));
                        }
                        else
                        {
                            searchKeyValue.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        searchKeyValue.Add("userids", strcity.Substring(0, strcity.Length - 1));
                    }

                }
            }
            else if (!string.IsNullOrEmpty(currentUser.areaname))
            {
                searchKeyValue.Add("mycity", currentUser.areaname);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                // Unlike BindData, a start date that does not parse is still sent, as
                // DateTime.MinValue, the value TryParse leaves on failure.
                DateTime.TryParse(searchDic["star"], out DateTime dt);
                searchKeyValue.Add("star", dt.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out DateTime dt);
                // Likewise, an end date that does not parse is sent as DateTime.MinValue plus one
                // day.
                searchKeyValue.Add("end", dt.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals(System.Guid.Empty.ToString()))
            {
                var cardt = new CarTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["cartype"]))?.code;
                searchKeyValue.Add("cartype", cardt.ToString());
            }
            // "-1" is the vip type value that adds no vip type filter, as in the list.
            if (searchDic.ContainsKey("viptype") && !searchDic["viptype"].Equals("-1"))
            {
                searchKeyValue.Add("viptype", searchDic["viptype"].ToString());
            }
            // The export reads award records from page 1 with a page size large enough to hold
            // every match.
            var result = new DriverAwardRecordService().GetAgreeApplyList(page, pageSize, searchKeyValue, "order by createtime desc");
            // One row per award record, with columns for driver name, phone, city, amount received
            // and time received.
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("司机姓名");
            dt1.Columns.Add("电话");
            dt1.Columns.Add("城市");
            dt1.Columns.Add("领取金额");
            dt1.Columns.Add("领取时间");
            foreach (DriverAwardRecord info in result.Items)
            {
                DataRow dr = dt1.NewRow();
                dr[0] = info.name;
                dr[1] = info.tel;
                // The city cell comes from GetDriverCurrentArea by the record's user id, not from
                // the record itself.
                dr[2] = GetDriverCurrentArea(info.userId);
                dr[3] = info.awardAmount;
                dr[4] = info.dealTime;
                dt1.Rows.Add(dr);
            }
            ExportExcel(dt1, "会员列表");
        }
        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // A missing, non-numeric or non-positive cookie value falls back to _default_size,
            // which BindData passes as 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// 修改文本框Text事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            // Only a positive whole number is saved; the redirect then reloads the list, which
            // restores the saved search from session.
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("member_list.aspx");
        }

        /// <summary>
        /// 获取用户城市
        /// </summary>
        /// <returns></returns>
        public string GetDriverCity(Guid id)
        {
            var result = new UserBusinessService().GetById(id.ToString());
            if (result == null) return null;
            return result.city;
        }
        /// <summary>
        /// 司机接单数
        /// </summary>
        /// <param name="driverid"></param>
        /// <returns></returns>
        public int GetFinishedCount(string driverid)
        {
            return new OrderService().DriverFinishedOrder(driverid);
        }

        /// <summary>
        /// 司机抢单数
        /// </summary>
        /// <param name="driverid"></param>
        /// <returns></returns>
        public int GetSnapCount(string driverid)
        {
            return new OrderService().DriverSnapOrder(driverid);
        }

        /// <summary>
        /// 车型绑定
        /// </summary>
        public void DropDownListBind()
        {
            var result = new CarTypeDictionaryService().GetCarListByStatus();
            // The current selection is read first because DataBind replaces the items.
            string selected = ddlOpenCar.SelectedValue;

            // The placeholder uses Guid.Empty, the value BindData treats as no car type filter.
            result.Insert(0, new CarTypeDictionary() { id = System.Guid.Empty, name = "请选择车型" });
            ddlOpenCar.DataSource = result;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "id";
            ddlOpenCar.DataBind();
            // If the saved value is not in the new list, FindByValue returns null, IndexOf returns
            // -1 and the selection is cleared, so the placeholder shows.
            ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(selected));
        }
    }
}
