/*
 * Lists blocked workers for administrators, with filters, paging and Excel export. Filter values
 * are read from the form controls into searchDic, stored in Session under pageCode, and restored
 * from there on later GET requests, such as pager links that add page=N. BindData turns searchDic
 * into a where dictionary for UserWorkerService.GetWorkerList, always adds isBlock=1, and renders
 * the pager HTML into PageContent. The two export handlers copy the form into searchDic and
 * Session, query the workers, fill a DataTable and pass it to ExportExcel. On first load the
 * drop-downs must be data-bound before InitSearch restores their selections.
 */
#region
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
using System.Web.Services;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
#endregion

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// GetAdminInfo, ChkUserRole, ExportExcel, GetCarName, GetUserPassName and GetUserLockName are
    /// not defined in this class, so they come from ManagePage or one of its bases.
    /// </summary>
    public class workerBlock_list : ManagePage
    {
        /// <summary>
        /// Used only for admins with the DTEnums.ActionEnum.营销专员 role. BindData looks up this
        /// name's code with WorkerTypeDictionaryService.GetWorkerIdByName and sends it under the
        /// key "cartype". That key differs in case from "carType", and the default Dictionary
        /// comparer treats the two as separate keys.
        /// </summary>
        public const string carType = "顺丰车";

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList ddlBaseInfoStatus;
        protected DropDownList ddlBondStatus;
        protected DropDownList ddlWorkertype;
        protected DropDownList ddlTrainStatus;
        protected DropDownList ddlPass;
        protected DropDownList ddlSkillPass;
        protected DropDownList ddlWorkerLeavel;
        protected DropDownList ddlWorkerOrderCounts;
        protected DropDownList ddlLock;
        /// <summary>
        /// A wrapper element, separate from ddlCarType, that Page_Load hides for the marketing
        /// role.
        /// </summary>
        protected HtmlGenericControl ddlCarType1;
        protected DropDownList ddlCarType;
        protected DropDownList ddValidateStatus;
        protected DropDownList ddIsValidate;
        protected DropDownList ddIsBlock;
        protected DropDownList ddIsVipUser;
        protected CheckBox isCheckArea;
        protected HtmlSelect selProvince;
        protected HtmlSelect selCity;
        protected HtmlSelect selVil;
        /// <summary>
        /// When isCheckArea is checked, the area is read from and restored to these hidden fields.
        /// Otherwise the selProvince, selCity and selVil selects are used.
        /// </summary>
        protected HiddenField hfProvince;
        protected HiddenField hfCity;
        protected HiddenField hfId;
        protected HiddenField hfVillage;
        protected HiddenField hfVid;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        /// <summary>
        /// Used together with txtNum. BindData sends them as one "recentDay|orderNum" value, and
        /// only when both are filled.
        /// </summary>
        protected DropDownList ddlRecentDay;
        protected TextBox txtNum;
        protected CheckBox cbvip;
        protected Button btnSearch;
        protected Button btnExport;
        protected Button btnExportAll;
        protected Button btnReshedWorkerLeavel;
        /// <summary>
        /// BindData sets its selection to the page size in use.
        /// </summary>
        protected DropDownList ddltxtPageNum;
        /// <summary>
        /// BindData writes the pager HTML from Utils.OutPageList into this element's InnerHtml.
        /// </summary>
        protected HtmlGenericControl PageContent;

        //身份状态。1：工人  2：运营  3：城市创业者
        public int type = 1;

        //城市
        public Area model = new Area();

        /// <summary>
        /// Serves three purposes: the Session key for saved filters, the cookie name for the page
        /// size, and the permission code passed to ChkUserRole.
        /// </summary>
        public string pageCode = "workerBlock_list";

        /// <summary>
        /// Holds every filter as strings, plus "page", "check" and "cbvip". Placeholders mean
        /// "any": "-1" for status lists, "0" for work type and Guid.Empty for level.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the current page of workers after BindData runs. It stays empty on requests where
        /// BindData is not called.
        /// </summary>
        public List<UserWorker> workerList = new List<UserWorker>();

        /// <summary>
        /// The visibility checks run on every request, postbacks included. Filter binding happens
        /// only on a first GET. On postbacks the click handlers run after Page_Load and call
        /// LoadSearch themselves.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is a substring test. Any user name that contains "admin" keeps the export
            // button.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            // Both the level-recompute and export-all buttons are hidden on every request, so Web
            // Forms does not render them.
            btnReshedWorkerLeavel.Visible = false;


            // The marketing role loses the car type filter and export. BindData then forces that
            // role's results to the carType constant.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.营销专员.ToString()))
            {
                ddlCarType1.Visible = false;
                btnExport.Visible = false;
            }
            btnExportAll.Visible = false;
            if (!IsPostBack)
            {
                // The lists must be filled before InitSearch, because it sets SelectedValue and
                // FindByValue against their items.
                this.BindCarDropData();
                this.BindWorkerLeavel();
                this.BindWorktype();
                this.InitSearch();
            }
        }

        /// <summary>
        /// Runs on a first GET. With no saved filters, it goes through LoadSearch using the
        /// controls' default values. Otherwise it copies the saved filters back into the controls
        /// and rebinds without saving again.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Expects the dictionary that LoadSearch or an export handler stored under
                // pageCode. The indexers below look up keys directly.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                //点击页码查询时使用
                string page = DTRequest.GetString("page");
                // Pager links carry page=N. That value replaces the saved page so BindData shows
                // the requested page.
                if (!String.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // The SelectedValue setter throws ArgumentOutOfRangeException when the value is
                // not among the list's items. The saved values come from these same lists.
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];

                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];

                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // FindByValue returns null when the value is missing, and IndexOf(null) gives
                    // -1. SelectedIndex = -1 clears the selection instead of throwing.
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
                
                //最近有单
                ddlRecentDay.SelectedValue = searchDic["recentDay"];
                txtNum.Text = searchDic["orderNum"];
                // An empty saved work type falls back to "0", the placeholder code that
                // BindWorktype inserts.
                if (!string.IsNullOrEmpty(searchDic["workType"].ToString()))
                    ddlWorkertype.SelectedValue = searchDic["workType"].ToString();
                else
                    ddlWorkertype.SelectedValue = "0";

                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }

                // The "check" key exists only when LoadSearch saw the box checked. If the key is
                // missing, the area goes to the selects.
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

                // Sets the checkbox from the saved value, then writes it back as exactly "1" or
                // "". BindData tests this value with IsNullOrEmpty.
                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    cbvip.Checked = true;
                }
                if (cbvip.Checked == true)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";
                }

                // BindData reads ddlWorkerOrderCounts directly for sorting, so that list must be
                // restored before this call.
                BindData();
            }
        }

        /// <summary>
        /// Builds searchDic from the current controls, saves it to Session and binds. It is called
        /// on a first visit, on a search click and after levels are recomputed.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            // A new search always restarts at page 1, whatever page was shown before.
            this.searchDic["page"] = "1";
            this.searchDic["status"] = ddlPass.SelectedValue;
            this.searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            this.searchDic["workerOrderCounts"] = ddlWorkerOrderCounts.SelectedValue;
            this.searchDic["carType"] = ddlCarType.SelectedValue;
            this.searchDic["province"] = hfProvince.Value == "-1" ? "-1" : hfProvince.Value;
            this.searchDic["city"] = hfCity.Value == "-1" ? "-1" : hfCity.Value;

            this.searchDic["village"] = hfVillage.Value == "-1" ? "-1" : hfVillage.Value;
            this.searchDic["star"] = txtStar.Text;
            this.searchDic["end"] = txtEnd.Text;

            this.searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            this.searchDic["isValidate"] = ddIsValidate.SelectedValue;
            this.searchDic["isBlock"] = ddIsBlock.SelectedValue;
            this.searchDic["isVipUser"] = ddIsVipUser.SelectedValue;

            //最近是否有单
            this.searchDic["orderNum"] = txtNum.Text;
            this.searchDic["recentDay"] = ddlRecentDay.SelectedValue;

            this.searchDic["userLeavelId"] = ddlWorkerLeavel.SelectedValue;
            //天工类型
            this.searchDic["workType"] = ddlWorkertype.SelectedValue;
            // On postbacks searchDic is a fresh field instance, so an unchecked box leaves "check"
            // absent instead of setting it to "0".
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (cbvip.Checked == true)
            {
                searchDic["cbvip"] = "1";
            }
            else
            {
                searchDic["cbvip"] = "";
            }
            // InitSearch reads this entry on later GET requests, such as pager clicks, to rebuild
            // the same query.
            Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        /// <summary>
        /// Translates searchDic into the where keys and sort clause for GetWorkerList, stores the
        /// page's rows in workerList, and renders the pager.
        /// </summary>
        public void BindData()
        {
            // Passes 1 as the default page number.
            int page = StringExt.ToInt(searchDic["page"], 1);
            //重新绑定每页数量
            string pageSize = DTRequest.GetString("pageSize");
            int size = 0;
            // With no pageSize in the query string, GetPageSize returns the cookie value if it is
            // positive, or 30. For example, a missing cookie or a cookie of "0" gives 30.
            if (string.IsNullOrEmpty(pageSize))
            {
                size = GetPageSize(30);
            }
            else
            {
                // Stores the requested size under the same cookie that GetPageSize reads. The
                // requested size is also passed as its default.
                Utils.WriteCookie(this.pageCode, "RENVENIXPage", pageSize.ToString(), 24 * 60 * 10);
                size = GetPageSize(StringExt.ToInt(pageSize));
            }
            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            // Each status list uses -1 as its "any" option. A filter is added only when its value
            // parses above -1, so "0" is sent and "-1" is skipped.
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                where.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                where.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["skillstatus"]) > -1)
            {
                where.Add("skillstatus", searchDic["skillstatus"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                where.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                where.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                where.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                where.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["validateStatus"]) > -1)
            {
                where.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (StringExt.ToInt(searchDic["isValidate"]) > -1)
            {
                where.Add("isValidate", searchDic["isValidate"]);
            }
            where.Add("isBlock", "1");
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                where.Add("isVipUser", searchDic["isVipUser"]);
            }
            // Sends one combined value. For example, recentDay "7" with orderNum "3" becomes
            // "7|3". The Guid.Empty test also excludes that string as an unset value.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                where.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            // The province filter is sent as the area's name looked up from its id, not as the id.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                var cm = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    cm = new CityService().GetModel(StringExt.ToInt(searchDic["province"])).name;
                }
                where.Add("province", cm);
            }
            // An admin bound to an area always filters by that area and ignores the city
            // selection. With areaname "A,B", only "A" is used.
            string city1 = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(city1))
            {
                if (city1.Contains(","))
                {
                    where.Add("city", city1.Split(',')[0]); 
                }
                else
                {
                    where.Add("city", city1);  
                }

            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    var cm = "-1";
                    if (StringExt.ToInt(searchDic["city"]) != -1)
                    {
                        cm = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    }
                    where.Add("city", cm);
                }
            }
            // The village is skipped when it is empty or "0". Other ids are turned into names
            // through CityService.
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                var cm = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    cm = new CityService().GetModel(StringExt.ToInt(searchDic["village"])).name;
                }
                where.Add("village", cm);
            }

            // If TryParse fails, starTime stays DateTime.MinValue, and its text is what gets sent.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                //注册时间开始
                DateTime starTime;
                DateTime.TryParse(searchDic["star"], out starTime);

                where.Add("star", starTime.ToString());
            }
            // One day is added, so a date typed without a time also covers the whole end day, up
            // to the next midnight.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                //注册时间结束
                DateTime endTime;
                DateTime.TryParse(searchDic["end"], out endTime);
                where.Add("end", endTime.AddDays(1).ToString());
            }
            // Guid.Empty is the placeholder that BindWorkerLeavel inserts, so choosing it sends no
            // level filter.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                where.Add("userLeavelId", searchDic["userLeavelId"]);
            }

            // This is the same role check as in Page_Load. The where value is null when no worker
            // type matches carType.
            if (ChkUserRole(this.pageCode, DTEnums.ActionEnum.营销专员.ToString()))
            {
                var cm = new WorkerTypeDictionaryService().GetWorkerIdByName(carType)?.code;
                where.Add("cartype", cm != null ? cm.ToString() : null);
            }
            string order = " order by createTime desc";
            // Sorting is read from the control, not from searchDic. On restored GET requests,
            // InitSearch has already set the control. "1" and "2" sort by totalAmount; any other
            // value sorts by createTime.
            if (ddlWorkerOrderCounts.SelectedValue == "1")
            {
                order = " order by totalAmount desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "2")
            {
                order = " order by totalAmount asc";
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                where.Add("cbvip", searchDic["cbvip"]);
            }

            // The list stores a work type code, but the filter is sent as the matching dictionary
            // record's id, looked up by code.
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                var WorkerId = new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"])?.id;
                where.Add("worktype", WorkerId.ToString());
            }
            Page<UserWorker> mlist = AppService.UserWorkerService.GetWorkerList(page, size, where, order);
            workerList = mlist.Items;
            // Keeps the page-size list in step with the size that was actually used.
            this.ddltxtPageNum.SelectedValue = size.ToString();
            //页码
            string pageUrl = Utils.CombUrlTxt("workerBlock_list.aspx", "page={0}", "__id__");
            // Links built from pageUrl come back as GET requests with page=N. InitSearch reads
            // that value and calls BindData again.
            this.PageContent.InnerHtml = Utils.OutPageList(size, page, mlist.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Adds a "车型" item with code -1, which matches BindData's "&gt; -1" test, so this option
        /// means no car type filter.
        /// </summary>
        private void BindCarDropData()
        {
            var datasource = new CarTypeDictionaryService().GetList().ToList();
            datasource.Insert(0, new CarTypeDictionary() { code = -1, name = "车型" });
            ddlCarType.DataSource = datasource;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }

        /// <summary>
        /// Adds a "推送等级" item whose id is Guid.Empty. BindData skips the level filter for that id.
        /// </summary>
        private void BindWorkerLeavel()
        {
            var datasource = new UserLeavelService().GetList().ToList();
            datasource.Insert(0, new UserLeavel() { id = Guid.Empty, leavelName = "推送等级" });
            ddlWorkerLeavel.DataSource = datasource;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }

        
        /// <summary>
        /// Adds a "工种" item with code 0, which matches the "0" test in BindData and InitSearch.
        /// </summary>
        public void BindWorktype()
        {
            var datasource = new WorkerTypeDictionaryService().GetList().ToList();
            datasource.Insert(0, new WorkerTypeDictionary() { code = 0, name = "工种" });
            ddlWorkertype.DataSource = datasource;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }

        /// <summary>
        /// Turns the upload flag into a label: false gives "未上传" and true gives "已上传".
        /// </summary>
        public string GetIsValidate(bool isValidateType)
        {
            switch (isValidateType)
            {
                case false:
                    return "未上传";
                default:
                    return "已上传";
            }
        }

        /// <summary>
        /// Creates a new OrderService and runs a separate count on each call.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {
            return new OrderService().WorkerFinishedOrder(workerid);
        }

        /// <summary>
        /// Maps 1, 2 and 3 to verification labels. Any other status, including 0, gives "无图片".
        /// </summary>
        public string GetWorkerValidate(int validateStatus)
        {
            switch (validateStatus)
            {
                case 1:
                    return "待验证";
                case 2:
                    return "验证通过";
                case 3:
                    return "验证不通过";
                default:
                    return "无图片";
            }
        }

        /// <summary>
        /// Returns null when the worker has no level record, because of the null-conditional
        /// operator.
        /// </summary>
        public string GetWorkerLeavel(Guid id)
        {
            return new WorkerLeavelService().getLevelModelByUserId(id.ToString())?.leavelName;
        }

        /// <summary>
        /// Asks CommentService for the worker's star value on each call.
        /// </summary>
        public decimal GetWorkerScore(Guid id)
        {
            return new CommentService().GetWorkerStar(id);
        }

        /// <summary>
        /// Uses the cookie value only when it parses as an integer above zero. In every other case
        /// it returns the given default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesiez;
            if (Int32.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out pagesiez))
            {
                if (pagesiez > 0)
                {
                    return pagesiez;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// Saves the current form as the new search and shows page 1.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This handler saves the current form values as the search, then exports matching workers
        /// to Excel. Like the list it keeps to blocked workers, but it uses fewer filters than
        /// BindData. For example, it does not add isValidate, validateStatus, level, work type,
        /// dates or province.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved filters, so keys this handler does not set, such as
            // workerOrderCounts or star, keep their earlier values in Session.
            this.searchDic = Session[this.pageCode] as Dictionary<string, string> ?? this.searchDic;
            this.searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            this.searchDic["isValidate"] = ddIsValidate.SelectedValue;
            this.searchDic["isBlock"] = ddIsBlock.SelectedValue;
            this.searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            //最近是否有单
            this.searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            this.searchDic["orderNum"] = txtNum.Text;
            this.searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            this.searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            this.searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            this.searchDic["lock"] = ddlLock.SelectedValue;
            this.searchDic["key"] = txtKey.Text;
            // The export always reads page 1, with up to 5000 rows sorted by createTime.
            this.searchDic["page"] = "1";
            this.searchDic["status"] = ddlPass.SelectedValue;
            this.searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            this.searchDic["carType"] = ddlCarType.SelectedValue;
            if (isCheckArea.Checked)
            {
                this.searchDic["city"] = hfCity.Value;
                this.searchDic["village"] = hfVillage.Value;
            }
            else
            {
                this.searchDic["village"] = selVil.Value;
                this.searchDic["city"] = selCity.Value;
            }
            this.searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            // Saves the edited filters, so the next list view shows the same selection.
            Session[this.pageCode] = this.searchDic;
            int page = StringExt.ToInt(searchDic["page"], 1);
            int size = GetPageSize(5000);
            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                where.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                where.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                where.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                where.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                where.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                where.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                where.Add("isVipUser", searchDic["isVipUser"]);
            }

            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                where.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            // An admin tied to an area always exports that city, as in BindData. Otherwise the city
            // filter is applied in the export only in checked-area mode. Selecting a city without
            // checking the box exports every city.
            string city1 = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(city1))
            {
                where.Add("city", city1.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                if (isCheckArea.Checked)
                {
                    var cm = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    where.Add("city", cm);
                }

            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                where.Add("cbvip", searchDic["cbvip"]);
            }

            where.Add("isBlock", "1");
            Page<UserWorker> mlist = AppService.UserWorkerService.GetWorkerList(page, 5000, where, " order by createTime desc");
            // The column order must match the r[0] to r[11] assignments below.
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("身份证");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("是否冻结");
            dt.Columns.Add("城市");
            dt.Columns.Add("车型");
            dt.Columns.Add("基础信息审核");
            dt.Columns.Add("保证金状态");
            dt.Columns.Add("培训");
            dt.Columns.Add("认证");
            dt.Columns.Add("启用状态");
            foreach (UserWorker item in mlist.Items)
            {
                DataRow r = dt.NewRow();
                r[0] = item.name;
                r[1] = item.tel;
                r[2] = item.idCard;
                r[3] = item.createTime;
                // This writes a label, "已冻结" or "正常", where the export-all handler writes the raw
                // boolean.
                r[4] = item.isBlock == true ? "已冻结" : "正常";
                r[5] = item.city;
                r[6] = GetCarName(item.workerType);
                r[7] = GetUserPassName(item.baseInfoStatus);
                r[8] = GetUserPassName(item.bondStatus);
                r[9] = GetUserPassName(item.trainStatus);
                r[10] = GetUserPassName(item.status);
                r[11] = GetUserLockName(item.isBlock);
                dt.Rows.Add(r);
            }
            // ExportExcel comes from the base page and receives the filled table with "工人列表" as
            // its name.
            ExportExcel(dt, "工人列表");
        }

        /// <summary>
        /// Copies a smaller set of filters into this.searchDic and Session. On a postback that
        /// dictionary starts empty, so only the keys set here are saved. It then loads every match
        /// through GetAllWorkerList, with no paging and no isBlock entry in where.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            this.searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            this.searchDic["isValidate"] = ddIsValidate.SelectedValue;
            this.searchDic["isBlock"] = ddIsBlock.SelectedValue;
            this.searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            //最近是否有单
            this.searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            this.searchDic["orderNum"] = txtNum.Text;
            this.searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            this.searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            this.searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            this.searchDic["lock"] = ddlLock.SelectedValue;
            this.searchDic["key"] = txtKey.Text;
            this.searchDic["page"] = "1";
            this.searchDic["status"] = ddlPass.SelectedValue;
            this.searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            this.searchDic["carType"] = ddlCarType.SelectedValue;
            // The city and village always come from the selects here, whether or not the area box
            // is checked. They are saved but not added to where.
            this.searchDic["city"] = selCity.Value;
            this.searchDic["village"] = selVil.Value;
            this.searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[this.pageCode] = this.searchDic;
            Dictionary<string, string> where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                where.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                where.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                where.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                where.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                where.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                where.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                where.Add("cbvip", searchDic["cbvip"]);
            }
            List<UserWorker> lista = AppService.UserWorkerService.GetAllWorkerList(where, " order by createTime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("身份证号");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("是否冻结");
            dt.Columns.Add("注册城市");
            dt.Columns.Add("车型");
            dt.Columns.Add("基础信息审核");
            dt.Columns.Add("保证金状态");
            dt.Columns.Add("培训");
            dt.Columns.Add("认证");
            dt.Columns.Add("启用状态");
            foreach (UserWorker item in lista)
            {
                DataRow r = dt.NewRow();
                r[0] = item.name;
                r[1] = item.tel;
                r[2] = item.idCard;
                r[3] = item.createTime;
                // Writes the isBlock value itself, not the label that btnExport uses.
                r[4] = item.isBlock;
                r[5] = item.city;
                r[6] = GetCarName(item.workerType);
                r[7] = GetUserPassName(item.baseInfoStatus);
                r[8] = GetUserPassName(item.bondStatus);
                r[9] = GetUserPassName(item.trainStatus);
                r[10] = GetUserPassName(item.status);
                r[11] = GetUserLockName(item.isBlock);
                dt.Rows.Add(r);
            }
            // DivState is static, so this value is shared by every request in the application and
            // is what ToAjax returns afterward.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dt, "工人列表");
        }

        /// <summary>
        /// 重算工人等级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> where = new Dictionary<string, string>();
            List<UserLeavelCorrelation> listUser = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (UserLeavelCorrelation item in listUser)
            {
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(item.useId.ToString()));
            }
            this.LoadSearch();
        }

        /// <summary>
        /// 给前台传送数据
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        /// <summary>
        /// A static field, so one value is held for the whole application and not per user or per
        /// request.
        /// </summary>
        public static string DivState = "";
        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }
    }
}
