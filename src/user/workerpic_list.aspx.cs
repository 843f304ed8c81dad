/*
 * Shows an admin list of workers, filtered and paged, and exports the same kind of list to Excel.
 * On first load Page_Load binds the car type, level and work type dropdowns, then InitSearch
 * either restores the filter dictionary searchDic from Session or has LoadSearch build it from the
 * controls and save it. Both paths end in BindData, which turns searchDic into the filter map sent
 * to the worker service, fetches one page and renders the pager. The export handlers copy the
 * controls into searchDic, save it to Session and build their own smaller filter map. Every key
 * BindData reads must already be in searchDic, because the dictionary indexer throws on a missing
 * key.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// 工人基本信息审核
    /// </summary>
    public partial class workerpic_list : ManagePage
    {
        public const string carType = "顺丰车";
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// One key serves three purposes: the Session slot for the saved search, the page code for
        /// ChkUserRole, and the cookie name that holds the page size.
        /// </summary>
        public string pageCode = "workerpic_list";
        /// <summary>
        /// Raw filter values as strings, keyed by filter name. LoadSearch fills it from the
        /// controls, InitSearch restores it from Session, and BindData and the export handlers read
        /// it.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the rows of the current page once BindData has run.
        /// </summary>
        public List<UserWorker> workerList = new List<UserWorker>();

        /// <summary>
        /// Runs on every request, postbacks included. The export button is hidden unless the
        /// admin's user name contains "admin". A user with the Look permission also loses the car
        /// type filter and the export button, and BindData limits that user to one car type. The
        /// level refresh button and the export-all button are always hidden.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            btnReshedWorkerLeavel.Visible = false;
            if (base.ChkUserRole(pageCode, DTEnums.ActionEnum.Look.ToString()))
            {
                ddlCarType1.Visible = false;
                btnExport.Visible = false;
            }
            btnExportAll.Visible = false;
            // The dropdowns are bound only on first load, so view state keeps the selections
            // across postbacks. They must be bound before InitSearch, which sets SelectedValue on
            // these lists.
            if (!IsPostBack)
            {
                BindCarDropData();
                BindWorkerLeavel();
                BindWorktype();
                InitSearch();
            }
        }

        /// <summary>
        /// 初始化搜索参数
        /// </summary>
        private void InitSearch()
        {
            // When no search has been saved yet, the filters are taken from the controls' default
            // values, saved, and used to bind the list.
            if (Session[pageCode] == null)
            {
                LoadSearch();
                return;
            }
            searchDic = (Session[pageCode] as Dictionary<string, string>);
            // A page query value overrides the saved page. The pager links carry page=N, so paging
            // keeps all the other saved filters.
            string page = DTRequest.GetString("page");
            if (!string.IsNullOrEmpty(page))
            {
                searchDic["page"] = page;
            }
            // These keys are always present because LoadSearch writes every one of them before the
            // dictionary is saved to Session.
            ddlLock.SelectedValue = searchDic["lock"];
            ddlPass.SelectedValue = searchDic["status"];
            ddlSkillPass.SelectedValue = searchDic["skillstatus"];
            ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
            ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
            ddlBondStatus.SelectedValue = searchDic["bondStatus"];
            ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
            // Using FindByValue rather than SelectedValue means a saved value that is no longer in
            // the list produces index -1, which clears the selection instead of throwing.
            if (searchDic.ContainsKey("carType"))
            {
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
            // An empty work type selects the "0" placeholder item that BindWorktype inserts at the
            // top of the list.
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
            // When the area checkbox was on, the saved area goes back into the hidden fields.
            // Otherwise it goes into the visible selects.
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
                this.cbvip.Checked = true;
            }

            // Normalises the key to "1" or "", the only two values BindData tests for.
            if (this.cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            else
            {
                searchDic["cbvip"] = "";
            }
            BindData();
        }

        /// <summary>
        /// 加载搜索参数
        /// </summary>
        private void LoadSearch()
        {
            // Writes every key that BindData and InitSearch read. The page is reset to "1", so a
            // new search always starts on the first page.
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
            // The area values are read from the hidden fields, whichever way the area checkbox is
            // set.
            searchDic["province"] = ((hfProvince.Value == "-1") ? "-1" : hfProvince.Value);
            searchDic["city"] = ((hfCity.Value == "-1") ? "-1" : hfCity.Value);
            searchDic["village"] = ((hfVillage.Value == "-1") ? "-1" : hfVillage.Value);
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue;
            searchDic["isBlock"] = ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["userLeavelId"] = ddlWorkerLeavel.SelectedValue;
            searchDic["workType"] = ddlWorkertype.SelectedValue;
            // On this path searchDic is a fresh dictionary, so when the box is unchecked "check"
            // is simply absent, and InitSearch then restores the area into the selects.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (this.cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            else
            {
                searchDic["cbvip"] = "";
            }
            // Saving the search lets later GET requests, such as pager links, rebuild the same
            // filtered view.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int ps = searchDic["page"].ToInt(1);
            // A pageSize query value is saved in the cookie and also passed as the fallback.
            // Without one, GetPageSize returns the cookie value or 50.
            string pageSizeText = DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(pageSizeText))
            {
                pageSize = GetPageSize(50);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeText, 14400);
                pageSize = GetPageSize(pageSizeText.ToInt());
            }
            // This is the filter map for GetWorkerPicList, and only filters with a chosen value go
            // into it. The dropdowns use -1 for "any", so lock "-1" is skipped while lock "0"
            // becomes islock=0.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dictionary.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dictionary.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dictionary.Add("status", searchDic["status"]);
            }
            if (searchDic["skillstatus"].ToInt() > -1)
            {
                dictionary.Add("skillstatus", searchDic["skillstatus"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dictionary.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                dictionary.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dictionary.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dictionary.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (searchDic["validateStatus"].ToInt() > -1)
            {
                dictionary.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (searchDic["isValidate"].ToInt() > -1)
            {
                dictionary.Add("isValidate", searchDic["isValidate"]);
            }
            // The list always asks for unblocked workers. The isBlock dropdown value saved in
            // searchDic is not read here.
            dictionary.Add("isBlock", "0");
            if (searchDic["isVipUser"].ToInt() > -1)
            {
                dictionary.Add("isVipUser", searchDic["isVipUser"]);
            }
            // The day and order-count filters are sent together as one value. A day D and a count
            // N become "D|N", and the pair is sent only when both are present and the day is not
            // the empty-GUID value.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dictionary.Add("recentDay", searchDic["recentDay"] + "|" + searchDic["orderNum"]);
            }
            // The filter takes area names, not ids, so the selected province id is looked up
            // through CityService.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string provinceName = "-1";
                if (searchDic["province"].ToInt() != -1)
                {
                    provinceName = new CityService().GetModel(searchDic["province"].ToInt()).name;
                }
                dictionary.Add("province", provinceName);
            }
            // An admin tied to an area is always held to a city, whatever city was selected. Only
            // the first comma-separated entry is used, so "A,B" sends "A".
            string areaname = base.GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(areaname))
            {
                if (areaname.Contains(","))
                {
                    dictionary.Add("city", areaname.Split(',')[0]);
                }
                else
                {
                    dictionary.Add("city", areaname);
                }
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                string cityName = "-1";
                if (searchDic["city"].ToInt() != -1)
                {
                    cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                }
                dictionary.Add("city", cityName);
            }
            // The village uses "0" as its "none" value, unlike province and city, which use "-1".
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string villageName = "-1";
                if (searchDic["village"].ToInt() != -1)
                {
                    villageName = new CityService().GetModel(searchDic["village"].ToInt()).name;
                }
                dictionary.Add("village", villageName);
            }
            // A start date is added only when it parses. An unparseable value adds no filter.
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
                    dictionary.Add("star", startTime.ToString());
                }
            }
            // A date-only end value parses to midnight, and one day is added so that records later
            // on the end day itself can fall inside the range.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    DateTime.TryParse(searchDic["end"], out endTime);
                    dictionary.Add("end", endTime.AddDays(1.0).ToString());
                }
            }
            // The Guid.Empty placeholder from BindWorkerLeavel means no level filter.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                dictionary.Add("userLeavelId", searchDic["userLeavelId"]);
            }


            // A Look-permission user sees only the car type whose code comes from the named worker
            // type. Dictionary keys are case-sensitive, so this "cartype" entry sits beside any
            // "carType" filter added above.
            if (base.ChkUserRole(pageCode, DTEnums.ActionEnum.Look.ToString()))
            {
                dictionary.Add("cartype", new WorkerTypeDictionaryService().GetWorkerIdByName("顺丰车")?.code.ToString());
            }
            string orderby = " order by clothesStatus desc";
            if (!string.IsNullOrEmpty(this.searchDic["cbvip"]))
            {
                dictionary.Add("cbvip", searchDic["cbvip"]);
            }
            // The "0" placeholder from BindWorktype means no work type filter. Otherwise the
            // selected code is mapped to the type's id before it is sent.
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                dictionary.Add("worktype", (new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"])?.id).ToString());
            }
            Page<UserWorker> workerPicList = AppService.UserWorkerService.GetWorkerPicList(ps, pageSize, dictionary, orderby);
            workerList = workerPicList.Items;
            // Keeps the page-size dropdown in step with the size actually used.
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            // The URL template carries page={0} with the "__id__" marker. The links the pager
            // renders from it come back to this page with a page value, which InitSearch applies
            // to the saved search.
            string oldValue = Utils.CombUrlTxt("workerpic_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, ps, workerPicList.TotalItems, oldValue, 8);
        }
        /// <summary>
        /// 绑定推送车型列表
        /// </summary>
        private void BindCarDropData()
        {
            // The placeholder has code -1, so BindData's "> -1" test treats it as no car type
            // filter.
            List<CarTypeDictionary> list = new CarTypeDictionaryService().GetList().ToList();
            list.Insert(0, new CarTypeDictionary
            {
                code = -1,
                name = "车型"
            });
            ddlCarType.DataSource = list;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }

        /// <summary>
        /// 绑定工人等级
        /// </summary>
        private void BindWorkerLeavel()
        {

            // The Guid.Empty placeholder matches the empty-GUID check in BindData, so choosing it
            // sends no level filter.
            List<UserLeavel> list = new UserLeavelService().GetList().ToList();
            list.Insert(0, new UserLeavel
            {
                id = Guid.Empty,
                leavelName = "推送等级"
            });
            ddlWorkerLeavel.DataSource = list;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }
        /// <summary>
        /// 绑定工种
        /// </summary>
        public void BindWorktype()
        {
            // The placeholder has code 0, matching the "0" check in BindData.
            List<WorkerTypeDictionary> list = new WorkerTypeDictionaryService().GetList().ToList();
            list.Insert(0, new WorkerTypeDictionary
            {
                code = 0,
                name = "工种"
            });
            ddlWorkertype.DataSource = list;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }


        /// <summary>
        /// Turns the upload flag into display text: true gives "已上传" and false gives "未上传".
        /// </summary>
        public string GetIsValidate(bool isValidateType)
        {
            if (isValidateType)
            {
                return "已上传";
            }
            return "未上传";
        }
        /// <summary>
        /// Each call runs a new OrderService query for the given worker's finished orders.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {
            return new OrderService().WorkerFinishedOrder(workerid);
        }
        /// <summary>
        /// Status 1, 2 and 3 map to pending, passed and failed. Any other value, including 0, shows
        /// "无图片".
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
        /// Returns null when the worker has no level record.
        /// </summary>
        public string GetWorkerLeavel(Guid id)
        {
            UserLeavel leavel = new WorkerLeavelService().getLevelModelByUserId(id.ToString());
            return leavel?.leavelName;
        }



        /// <summary>
        /// Rebuilds the search from the controls, which resets the page to 1, then saves it and
        /// rebinds the list.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the star score that CommentService computes for the worker.
        /// </summary>
        public decimal GetWorkerScore(Guid id)
        {
            return new CommentService().GetWorkerStar(id);
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            // A cookie holding a positive integer overrides the default. A cookie of "20" gives
            // 20, while "abc", "0" or no cookie at all gives _default_size.
            int result;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out result) && result > 0)
            {
                return result;
            }
            return _default_size;
        }


        /// <summary>
        /// 导出Excel
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved search, so keys not overwritten below, such as province,
            // dates, level and work type, keep their saved values. Every key read later in this
            // method is written first, so it also works when nothing was saved.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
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
            // Takes the area from the same source, hidden fields or selects, that InitSearch
            // restores it into.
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
            // Saving here means the next list view shows the filters used for the export.
            Session[pageCode] = searchDic;
            int ps = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(5000);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dictionary.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dictionary.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dictionary.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dictionary.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                dictionary.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dictionary.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dictionary.Add("trainStatus", searchDic["trainStatus"]);
            }

            if (searchDic["isVipUser"].ToInt() > -1)
            {
                dictionary.Add("isVipUser", searchDic["isVipUser"]);
            }
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                // The pair is built from the controls directly. These hold the same values just
                // copied into searchDic.
                string pNum = ddlRecentDay.SelectedValue + "|" + txtNum.Text;
                dictionary.Add("recentDay", pNum);
            }
            // An admin tied to an area always exports that city, as in BindData. Otherwise a city
            // filter is only applied when the area checkbox is on.
            string areaname = base.GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(areaname))
            {
                dictionary.Add("city", areaname.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1" && isCheckArea.Checked)
            {
                // As in BindData, the selected city id is turned into a name for the filter.
                string cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                dictionary.Add("city", cityName);
            }
            if (!string.IsNullOrEmpty(this.searchDic["cbvip"]))
            {
                dictionary.Add("cbvip", searchDic["cbvip"]);
            }
            // At most 5000 rows of the list's workers (unblocked, with pictures) are fetched in the
            // list's order. The status, lock and car-type filters match the list, but the skill,
            // validation, level, date and work-type filters are not sent.
            dictionary.Add("isBlock", "0");
            Page<UserWorker> workerPicList = AppService.UserWorkerService.GetWorkerPicList(ps, 5000, dictionary, " order by clothesStatus desc");
            // The column order must match the row indexes 0 to 11 filled in below.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("姓名");
            dataTable.Columns.Add("手机");
            dataTable.Columns.Add("身份证");
            dataTable.Columns.Add("注册时间");
            dataTable.Columns.Add("是否冻结");
            dataTable.Columns.Add("城市");
            dataTable.Columns.Add("车型");
            dataTable.Columns.Add("基础信息审核");
            dataTable.Columns.Add("保证金状态");
            dataTable.Columns.Add("培训");
            dataTable.Columns.Add("认证");
            dataTable.Columns.Add("启用状态");
            foreach (UserWorker item in workerPicList.Items)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = item.name;
                dataRow[1] = item.tel;
                dataRow[2] = item.idCard;
                dataRow[3] = item.createTime;
                // The frozen column is written as text here, while column 11 gets its text from
                // GetUserLockName.
                dataRow[4] = (item.isBlock ? "已冻结" : "正常");
                dataRow[5] = item.city;
                dataRow[6] = GetCarName(item.workerType);
                dataRow[7] = GetUserPassName(item.baseInfoStatus);
                dataRow[8] = GetUserPassName(item.bondStatus);
                dataRow[9] = GetUserPassName(item.trainStatus);
                dataRow[10] = GetUserPassName(item.status);
                dataRow[11] = GetUserLockName(item.isBlock);
                dataTable.Rows.Add(dataRow);
            }
            // Hands the finished table and a title to ExportExcel.
            ExportExcel(dataTable, "工人列表");
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // Unlike btnExport, this starts from the fresh field rather than the saved search. The
            // city and village always come from the selects.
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
            searchDic["city"] = selCity.Value;
            searchDic["village"] = selVil.Value;
            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;
            // Sends only the name, lock, status, car type, the three review statuses and the VIP
            // flag. There is no isBlock, area or paging filter, and rows are ordered by newest
            // registration.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dictionary.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dictionary.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dictionary.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dictionary.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                dictionary.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dictionary.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dictionary.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (!string.IsNullOrEmpty(this.searchDic["cbvip"]))
            {
                dictionary.Add("cbvip", searchDic["cbvip"]);
            }
            List<UserWorker> allWorkerList = AppService.UserWorkerService.GetAllWorkerList(dictionary, " order by createTime desc");
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("姓名");
            dataTable.Columns.Add("手机");
            dataTable.Columns.Add("身份证号");
            dataTable.Columns.Add("注册时间");
            dataTable.Columns.Add("是否冻结");
            dataTable.Columns.Add("注册城市");
            dataTable.Columns.Add("车型");
            dataTable.Columns.Add("基础信息审核");
            dataTable.Columns.Add("保证金状态");
            dataTable.Columns.Add("培训");
            dataTable.Columns.Add("认证");
            dataTable.Columns.Add("启用状态");
            foreach (UserWorker item in allWorkerList)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = item.name;
                dataRow[1] = item.tel;
                dataRow[2] = item.idCard;
                dataRow[3] = item.createTime;
                // This column holds the raw boolean, unlike btnExport, which writes text.
                dataRow[4] = item.isBlock;
                dataRow[5] = item.city;
                dataRow[6] = GetCarName(item.workerType);
                dataRow[7] = GetUserPassName(item.baseInfoStatus);
                dataRow[8] = GetUserPassName(item.bondStatus);
                dataRow[9] = GetUserPassName(item.trainStatus);
                dataRow[10] = GetUserPassName(item.status);
                dataRow[11] = GetUserLockName(item.isBlock);
                dataTable.Rows.Add(dataRow);
            }

            // Sets the shared static value that ToAjax returns.
            workerpic_list.DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dataTable, "工人列表");
        }

        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Recomputes the level of each worker that has a level link, loading the worker by
            // useId first. LoadSearch then refreshes the list with the current filters.
            List<UserLeavelCorrelation> list = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (UserLeavelCorrelation item in list)
            {
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(item.useId.ToString()));
            }
            LoadSearch();
        }

        /// <summary>
        /// A static field, so one value is shared by every request and session in the application.
        /// It stays "" until btnExportAll sets it.
        /// </summary>
        public static String DivState = "";
        /// <summary>
        /// Page methods must be static to be called from script. This one just returns the shared
        /// DivState value.
        /// </summary>
        [WebMethod]
        public static String ToAjax()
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
