/*
 * Admin list page that filters, sorts and pages workers through a search dictionary saved in
 * Session under pageCode, and can export matching workers to Excel. On the first request it fills
 * the filter dropdowns from dictionary services, then InitSearch either copies a saved search back
 * into the controls or lets LoadSearch read the controls into searchDic and save it. BindData
 * turns searchDic into a parameter dictionary for the worker service, leaving out "any" sentinels
 * and turning area ids into names, then renders the pager. The export handlers rebuild and save
 * searchDic from the controls, query workers again and write a DataTable. The public helper
 * methods turn stored codes into display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Cache;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.user
{
    public partial class workervipExpire_list : ManagePage
    {
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Used as the Session key for the saved search, as the cookie name for page size, and as
        /// the key for ChkUserRole permission checks.
        /// </summary>
        public string pageCode = "workervipExpire_list";
        /// <summary>
        /// Worker type name that BindData looks up to force a cartype filter for admins who hold
        /// the Add permission on this page.
        /// </summary>
        public const string carType = "顺丰车";
        /// <summary>
        /// Filter name to raw control value. A new dictionary is created on each request and is
        /// replaced by the Session copy only when InitSearch restores one. Most reads index keys
        /// directly, so every key that LoadSearch writes must be present.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the items of the current page after BindData runs.
        /// </summary>
        public List<UserWorker> workerList = new List<UserWorker>();
        /// <summary>
        /// Static, so one value is shared by every request and user in the application domain. It
        /// is written by btnExportAll_Click and read by ToAjax.
        /// </summary>
        public static string DivState = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            this.btnReshedWorkerLeavel.Visible = false;
            // Admins with the Add permission lose the car type filter container. BindData instead
            // applies a fixed cartype filter for them.
            if (ChkUserRole(this.pageCode, ActionEnum.Add.ToString()))
            {
                this.ddlCarType1.Visible = false;
            }
            this.btnExportAll.Visible = false;
            this.btnExport.Visible = false;
            // Dropdowns are filled only on the first request, because on postback ViewState keeps
            // their items and selections. Postback rebinding is left to the button handlers.
            if (!IsPostBack)
            {
                // These binds must run before InitSearch, which sets SelectedValue on these lists.
                // A value that is not in a list's items throws.
                BindCarDropData();
                BindFollowUserData();
                BindWorkerLeavel();
                BindWorktype();
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // No saved search yet, so the defaults of the controls become the search and page 1 is
            // shown.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page number in the query string, which pager links supply, overrides the saved
                // page. For example ?page=3 sets searchDic["page"] to "3" before BindData runs.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }

                // Direct SelectedValue assignment relies on LoadSearch having saved every one of
                // these keys with a value taken from the same list.
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];
                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // FindByValue returns null when the saved value is no longer in the list,
                    // IndexOf(null) gives -1, and SelectedIndex -1 clears the selection instead of
                    // throwing.
                    ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["carType"]));
                }
                if (searchDic.ContainsKey("userLeavelId"))
                {
                    ddlWorkerLeavel.SelectedIndex = ddlWorkerLeavel.Items.IndexOf(ddlWorkerLeavel.Items.FindByValue(searchDic["userLeavelId"]));
                }
                txtKey.Text = searchDic["key"];
                ddValidateStatus.SelectedValue = searchDic["validateStatus"];
                ddIsValidate.SelectedValue = searchDic["isValidate"];
                ddIsBlock.SelectedValue = searchDic["isBlock"];
                ddIsVipUser.SelectedValue = searchDic["isVipUser"];
                ddlRecentDay.SelectedValue = searchDic["recentDay"];
                txtNum.Text = searchDic["orderNum"];
                txtNum2.Text = searchDic["orderNum2"];
                // An empty saved work type falls back to "0", the placeholder item that
                // BindWorktype inserts.
                if (!string.IsNullOrEmpty(searchDic["workType"].ToString()))
                {
                    ddlWorkertype.SelectedValue = searchDic["workType"].ToString();
                }
                else
                {
                    ddlWorkertype.SelectedValue = "0";
                } 

                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                // In area checkbox mode the area goes back into the hidden fields. Otherwise it
                // goes into the HTML selects.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfProvince.Value = searchDic["province"];
                    hfCity.Value = searchDic["city"];
                    hfVillage.Value = searchDic["village"];
                }
                else
                {
                    selProvince.Value = searchDic["province"];
                    selCity.Value = searchDic["city"];
                    selVil.Value = searchDic["village"];
                }

                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    cbvip.Checked = true;
                }
                // Normalizes cbvip to "1" or "" so that BindData's IsNullOrEmpty test can read it.
                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";
                }

                // Runs only on the first request of a page view. On postback the button handlers
                // call LoadSearch, which binds.
                BindData();
            }
        }

        /// <summary>
        /// Copies every filter control into searchDic, resets to page 1, saves it to Session and
        /// rebinds. Called on first visit, on search, and after the level refresh.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["workerOrderCounts"] = ddlWorkerOrderCounts.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // Both branches of each ternary give the hidden field value, so it is stored
            // unchanged, and "-1" still marks no selection.
            searchDic["province"] = (hfProvince.Value == "-1" ? "-1" : hfProvince.Value);
            searchDic["city"] = (hfCity.Value == "-1" ? "-1" : hfCity.Value);
            searchDic["village"] = (hfVillage.Value == "-1" ? "-1" : hfVillage.Value);
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue;
            searchDic["isBlock"] = ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;
            searchDic["orderNum2"] = txtNum2.Text;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["userLeavelId"] = ddlWorkerLeavel.SelectedValue;
            searchDic["workType"] = ddlWorkertype.SelectedValue;

            // "check" is written only when the box is ticked. Because searchDic is new on each
            // postback, an unticked save has no "check" key, and InitSearch treats that as select
            // mode.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }

            if (cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            else
            {
                searchDic["cbvip"] = "";
            }

            // Saving before binding means a later pager link or returning visit restores this
            // exact search.
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            // Page number comes from the search and falls back to 1 when it is not an integer.
            int pageNumber = StringExt.ToInt(searchDic["page"], 1);
            string pageSize = DTRequest.GetString("pageSize");
            int page_size = 0;
            if (string.IsNullOrEmpty(pageSize))
            {
                page_size = GetPageSize(20);
            }
            else
            {
                // An explicit pageSize query value is written to the cookie and also given to
                // GetPageSize as the fallback. GetPageSize still prefers a positive integer it can
                // read from the cookie.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                page_size = GetPageSize(pageSize.ToInt());
            }

            // Holds the filters sent to the worker service. A key is added only when its filter is
            // active.
            System.Collections.Generic.Dictionary<string, string> dicParamIsValidate = new System.Collections.Generic.Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dicParamIsValidate.Add("name", searchDic["key"]);
            }

            // Dropdown value -1 means "any". For example lock "0" adds islock=0, while "-1" adds
            // nothing.
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dicParamIsValidate.Add("islock", searchDic["lock"]);
            }

            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dicParamIsValidate.Add("status", searchDic["status"]);
            }

            if (StringExt.ToInt(searchDic["skillstatus"]) > -1)
            {
                dicParamIsValidate.Add("skillstatus", searchDic["skillstatus"]);
            }

            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dicParamIsValidate.Add("carType", searchDic["carType"]);
            }


            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dicParamIsValidate.Add("bondStatus", searchDic["bondStatus"]);
            }

            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dicParamIsValidate.Add("trainStatus", searchDic["trainStatus"]);
            }

            if (StringExt.ToInt(searchDic["validateStatus"]) > -1)
            {
                dicParamIsValidate.Add("validateStatus", searchDic["validateStatus"]);
            }

            if (StringExt.ToInt(searchDic["isValidate"]) > -1)
            {
                dicParamIsValidate.Add("isValidate", searchDic["isValidate"]);
            }

            if (StringExt.ToInt(searchDic["isBlock"]) > -1)
            {
                dicParamIsValidate.Add("isBlock", searchDic["isBlock"]);
            }

            // This test uses != -1 instead of > -1. The list also holds follower names appended by
            // BindFollowUserData, and such a name is passed on as the value whenever ToInt of it
            // is not -1.
            if (StringExt.ToInt(searchDic["isVipUser"]) != -1)
            {
                dicParamIsValidate.Add("isVipUser", searchDic["isVipUser"]);
            }

            // The completion rate is typed as a whole percentage and divided by 100, so "85"
            // becomes "0.85". Text that does not parse leaves 0 and sends "0".
            if (!string.IsNullOrEmpty(searchDic["orderNum"]))
            {
                decimal orderNum = 0;
                decimal.TryParse(searchDic["orderNum"], out orderNum);
                dicParamIsValidate.Add("complete", (orderNum / 100).ToString());
            }

            if (!string.IsNullOrEmpty(searchDic["orderNum2"]))
            {
                decimal orderNum2 = 0;
                decimal.TryParse(searchDic["orderNum2"], out orderNum2);
                dicParamIsValidate.Add("complete2", (orderNum2 / 100).ToString());
            }

            // Area ids are turned into names through CityService, and the result of GetModel is
            // dereferenced directly.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string province = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    province = new CityService().GetModel(StringExt.ToInt(searchDic["province"])).name;
                }
                dicParamIsValidate.Add("province", province);
            }

            // When the admin record has an area name, that name becomes the city filter, and the
            // city chosen on the page is ignored.
            string city = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(city))
            {
                dicParamIsValidate.Add("city", city);
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    string cityName = "-1";
                    if (StringExt.ToInt(searchDic["city"]) != -1)
                    {
                     cityName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    }
                     
                    dicParamIsValidate.Add("city", cityName);
                }
            }

            // Village is tested against "0" and not "-1". A value of "-1" therefore reaches the
            // inner check, which keeps villageName as "-1" and adds it.
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string villageName = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    villageName = new CityService().GetModel(StringExt.ToInt(searchDic["village"])).name;
                }
                dicParamIsValidate.Add("village", villageName);
            }

            // A start date that does not parse is dropped. startTime is set to now but never
            // added.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime startTime;
                if (!DateTime.TryParse(searchDic["star"], out startTime))
                {
                    startTime = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out startTime);
                    dicParamIsValidate.Add("star", startTime.ToString());
                }
            }
            // One day is added to the end date so the whole chosen day counts. An end date of day
            // D is sent as midnight of day D+1.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    DateTime.TryParse(searchDic["end"], out endTime);
                    dicParamIsValidate.Add("end", endTime.AddDays(1).ToString());
                }
            }

            // Guid.Empty is the value of the placeholder item inserted by BindWorkerLeavel, so
            // both it and an empty value mean "any level".
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                dicParamIsValidate.Add("userLeavelId", searchDic["userLeavelId"]);
            }

            if (base.ChkUserRole(pageCode, ActionEnum.Add.ToString()))
            {
                // Admins with Add permission are always limited to the code of the fixed carType
                // name. If the lookup finds nothing, the value added is null.
                dicParamIsValidate.Add("cartype", new WorkerTypeDictionaryService().GetWorkerIdByName(carType)?.code.ToString());
            }
            string orderBy = " order by createTime desc";
            // Sort order is read from the live control, not from searchDic. Codes 1 to 8 pick a
            // column and a direction, and any other value keeps createTime desc.
            if (ddlWorkerOrderCounts.SelectedValue == "1")
            {
                orderBy = " order by createTime desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "2")
            {
                orderBy = " order by createTime asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "3")
            {
                orderBy = " order by completeRate desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "4")
            {
                orderBy = " order by completeRate asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "5")
            {
                orderBy = " order by yearFiveStarRate desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "6")
            {
                orderBy = " order by yearFiveStarRate asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "7")
            {
                orderBy = " order by expireDays desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "8")
            {
                orderBy = " order by expireDays asc";
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dicParamIsValidate.Add("cbvip", searchDic["cbvip"]);
            }

            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                // The chosen work type code is turned into the dictionary record id before it is
                // sent as worktype. "0" is the placeholder and is skipped.
                var code = new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"])?.id;
                dicParamIsValidate.Add("worktype", code.ToString());
            }

            // Returns one page of Items plus TotalItems, which the pager uses to work out the page
            // count.
            Page<UserWorker> pageUserWorker = AppService.UserWorkerService.GetWorkerListExpire(pageNumber, page_size, dicParamIsValidate, orderBy);
            workerList = pageUserWorker.Items;
            // Keeps the page size dropdown in step with the size actually used.
            ddltxtPageNum.SelectedValue = page_size.ToString();
            // The "__id__" placeholder in this URL template is filled with each page number by
            // OutPageList.
            string _url = Utils.CombUrlTxt("workervipExpire_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(page_size, pageNumber, pageUserWorker.TotalItems, _url, 8);
        }

        private void BindCarDropData()
        {
            List<CarTypeDictionary> listCarType = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder has code -1, which matches the "> -1 means active" test in BindData.
            listCarType.Insert(0, new CarTypeDictionary() { code = -1, name = "车型" });
            ddlCarType.DataSource = listCarType;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }

        private void BindFollowUserData()
        {
            // Follower names are appended after whatever items the markup already declares, with
            // each name as both text and value.
            List<string> stringFollowUserList = new UserWorkerService().GetByFollow();
            foreach (string followName in stringFollowUserList)
            {
                ddIsVipUser.Items.Add(new ListItem { Text = followName, Value = followName });
            }
        }

        private void BindWorkerLeavel()
        {
            List<UserLeavel> listCarType = new UserLeavelService().GetList().ToList();
            // The placeholder id Guid.Empty is what BindData treats as no level filter.
            listCarType.Insert(0, new UserLeavel() { id = Guid.Empty, leavelName = "推送等级" });
            ddlWorkerLeavel.DataSource = listCarType;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }

        public void BindWorktype()
        {
            List<WorkerTypeDictionary> listWorkerType = new WorkerTypeDictionaryService().GetList().ToList();
            // The placeholder code 0 is what InitSearch falls back to and what BindData skips.
            listWorkerType.Insert(0, new WorkerTypeDictionary() { code = 0, name = "工种" });
            ddlWorkertype.DataSource = listWorkerType;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }

        /// <summary>
        /// Turns the upload flag into display text: false gives "未上传", true gives "已上传".
        /// </summary>
        public string GetIsValidate(bool isValidateType)
        {
            if (!isValidateType)
            {
                return "未上传";
            }
            return "已上传";
        }

        /// <summary>
        /// Creates a service and runs a query on every call.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {
            return new OrderService().WorkerFinishedOrder(workerid);
        }

        /// <summary>
        /// Turns the three ValidateType upload states into text. Any other number falls to the
        /// default text.
        /// </summary>
        public string GetWorkerValidate(int validateStatus)
        {
            switch (validateStatus)
            {
                case (int)ValidateType.上传待验证:
                    return "待验证";
                case (int)ValidateType.上传验证通过:
                    return "验证通过";
                case (int)ValidateType.上传验证不通过:
                    return "验证不通过";
                default:
                    return "无图片";
            }
        }

        /// <summary>
        /// Returns null when the service finds no level for the worker, because of the ?. operator.
        /// </summary>
        public string GetWorkerLeavel(Guid id )
        {
            return new WorkerLeavelService().getLevelModelByUserId(id.ToString())?.leavelName;
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        public decimal GetWorkerScore(Guid id)
        {
            return new CommentService().GetWorkerStar(id);
        }

        /// <summary>
        /// A positive integer in the page-size cookie wins. For example cookie "50" gives 50, while
        /// "0", a missing cookie or "abc" gives _default_size.
        /// </summary>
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
        /// Builds searchDic from part of the controls and saves it to Session, replacing the saved
        /// search with a dictionary that holds only the keys set here.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue;
            searchDic["isBlock"] = ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;

            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;

           // In checkbox mode the area comes from the hidden fields, otherwise from the selects.
           // Province is not stored on this path.
           if (isCheckArea.Checked)
            {
                searchDic["city"] = hfCity.Value;
                searchDic["village"] = hfVillage.Value;
            }
            else
            {
                searchDic["village"] = selVil.Value;
                searchDic["city"] = selCity.Value;
            }
            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;

            int pageNumber = StringExt.ToInt(searchDic["page"], 1);
            int page_size = GetPageSize(5000);
            Dictionary<string, string> dicParamIsValidate = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dicParamIsValidate.Add("name", searchDic["key"]);
            }

            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dicParamIsValidate.Add("islock", searchDic["lock"]);
            }

            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dicParamIsValidate.Add("status", searchDic["status"]);
            }

            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dicParamIsValidate.Add("carType", searchDic["carType"]);
            }

            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dicParamIsValidate.Add("bondStatus", searchDic["bondStatus"]);
            }

            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dicParamIsValidate.Add("trainStatus", searchDic["trainStatus"]);
            }

            // This export is always limited to VIP users, whatever ddIsVipUser shows.
            dicParamIsValidate.Add("isVipUser", "1");
            // The recent-day window and the order count are joined as "day|count". For example
            // recentDay "30" with orderNum "5" sends "30|5".
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()) && !searchDic["recentDay"].Equals(""))
            {
                dicParamIsValidate.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            // The city filter is sent only in checkbox mode, with the id turned into a name
            // through CityService.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                if (isCheckArea.Checked)
                {
                    string province = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    dicParamIsValidate.Add("city", province);
                }
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dicParamIsValidate.Add("cbvip", searchDic["cbvip"]);
            }

            // Fetches one page of at most 5000 workers with GetWorkerList. Only the first 5000
            // matches are exported.
            Page<UserWorker> pageUserWorker = AppService.UserWorkerService.GetWorkerList(pageNumber, 5000, dicParamIsValidate, " order by createTime desc");

            // Column order must match the dataRow indices used below.
            DataTable dataSource = new DataTable();
            dataSource.Columns.Add("姓名");
            dataSource.Columns.Add("手机");
            dataSource.Columns.Add("身份证");
            dataSource.Columns.Add("注册时间");
            dataSource.Columns.Add("是否冻结");
            dataSource.Columns.Add("城市");
            dataSource.Columns.Add("车型");
            dataSource.Columns.Add("基础信息审核");
            dataSource.Columns.Add("保证金状态");
            dataSource.Columns.Add("培训");
            dataSource.Columns.Add("认证");
            dataSource.Columns.Add("启用状态");

            foreach (var item in pageUserWorker.Items)
            {
                DataRow dataRow = dataSource.NewRow();
                dataRow[0] = item.name;
                dataRow[1] = item.tel;
                dataRow[2] = item.idCard;
                dataRow[3] = item.createTime;
                // Writes readable text here, while btnExportAll_Click writes the raw bool into the
                // same column.
                dataRow[4] = item.isBlock ? "已冻结" : "正常";
                dataRow[5] = item.city;
                dataRow[6] = GetCarName(item.workerType);
                dataRow[7] = GetUserPassName(item.baseInfoStatus);
                dataRow[8] = GetUserPassName(item.bondStatus);
                dataRow[9] = GetUserPassName(item.trainStatus);
                dataRow[10] = GetUserPassName(item.status);
                dataRow[11] = GetUserLockName(item.isBlock);
                dataSource.Rows.Add(dataRow);
            }
            // ExportExcel comes from ManagePage and turns the table into a download titled with
            // the given name.
            ExportExcel(dataSource, "工人列表");
        }

        /// <summary>
        /// Exports every matching worker with no paging. It uses fewer filters than the list, and
        /// no VIP restriction unless cbvip is ticked.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue;
            searchDic["isBlock"] = ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;

            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // City and village always come from the selects here, even in checkbox mode, and
            // neither is added to the query below.
            searchDic["city"] = selCity.Value;
            searchDic["village"] = selVil.Value;
            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;

            Dictionary<string, string> dicParamIsValidate = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dicParamIsValidate.Add("name", searchDic["key"]);
            }

            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dicParamIsValidate.Add("islock", searchDic["lock"]);
            }

            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dicParamIsValidate.Add("status", searchDic["status"]);
            }

            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dicParamIsValidate.Add("carType", searchDic["carType"]);
            }

            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                dicParamIsValidate.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }

            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dicParamIsValidate.Add("bondStatus", searchDic["bondStatus"]);
            }

            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dicParamIsValidate.Add("trainStatus", searchDic["trainStatus"]);
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dicParamIsValidate.Add("cbvip", searchDic["cbvip"]);
            }

            List<UserWorker> listUserWorker = AppService.UserWorkerService.GetAllWorkerList(dicParamIsValidate, " order by createTime desc");

            DataTable dataSource = new DataTable();
            dataSource.Columns.Add("姓名");
            dataSource.Columns.Add("手机");
            dataSource.Columns.Add("身份证号");
            dataSource.Columns.Add("注册时间");
            dataSource.Columns.Add("是否冻结");
            dataSource.Columns.Add("注册城市");
            dataSource.Columns.Add("车型");
            dataSource.Columns.Add("基础信息审核");
            dataSource.Columns.Add("保证金状态");
            dataSource.Columns.Add("培训");
            dataSource.Columns.Add("认证");
            dataSource.Columns.Add("启用状态");

            foreach (var item in listUserWorker)
            {
                DataRow dataRow = dataSource.NewRow();
                dataRow[0] = item.name;
                dataRow[1] = item.tel;
                dataRow[2] = item.idCard;
                dataRow[3] = item.createTime;
                dataRow[4] = item.isBlock;
                dataRow[5] = item.city;
                dataRow[6] = GetCarName(item.workerType);
                dataRow[7] = GetUserPassName(item.baseInfoStatus);
                dataRow[8] = GetUserPassName(item.bondStatus);
                dataRow[9] = GetUserPassName(item.trainStatus);
                dataRow[10] = GetUserPassName(item.status);
                dataRow[11] = GetUserLockName(item.isBlock);
                dataSource.Rows.Add(dataRow);
            }
            // Sets the shared static string that ToAjax returns to any later caller.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";

            ExportExcel(dataSource, "工人列表");
        }

        /// <summary>
        /// Recomputes the stored level of every worker that has a level correlation, then reloads
        /// the list from the current controls. Page_Load hides this button.
        /// </summary>
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            List<UserLeavelCorrelation> listUserLeavelCorrelation = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (UserLeavelCorrelation uleavel in listUserLeavelCorrelation)
            {
                // Each iteration creates two service instances, one to load the worker by id and
                // one to save its level.
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(uleavel.useId.ToString()));
            }
            LoadSearch();
        }

        /// <summary>
        /// WebMethod on a static member, so client script can call it as a page method without a
        /// postback. It returns DivState as last set by any user.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }
    }
}
