/*
 * Serves an admin page that lists VIP workers with filters, paging, a level refresh and Excel
 * export. The filter state is a string dictionary kept in Session under pageCode, so the filters
 * survive leaving and coming back to the page. LoadSearch fills that dictionary from the controls,
 * and InitSearch pushes a saved one back into them. BindData then turns it into a condition
 * dictionary, with the "all" placeholder values left out, fetches one page from the worker service
 * and renders the pager links. The two export handlers build their own narrower condition sets and
 * write the rows into a DataTable. The dropdowns must be bound before InitSearch, because
 * InitSearch selects their items by value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RENVENIX.Common;
using System.Linq.Expressions;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

using RENVENIX.Repository;

namespace RENVENIX.Web.admin.user
{
    public class workervip_list : ManagePage
    {
        // 顺丰车车型名称
        public const string carType = "顺丰车";
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;
        protected System.Web.UI.WebControls.DropDownList ddlBondStatus;
        protected System.Web.UI.WebControls.DropDownList ddlWorkertype;
        protected System.Web.UI.WebControls.DropDownList ddlTrainStatus;
        protected System.Web.UI.WebControls.DropDownList ddlPass;
        protected System.Web.UI.WebControls.DropDownList ddlSkillPass;
        protected System.Web.UI.WebControls.DropDownList ddlWorkerLeavel;
        protected System.Web.UI.WebControls.DropDownList ddlWorkerOrderCounts;
        protected System.Web.UI.WebControls.DropDownList ddlLock;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ddlCarType1;
        protected System.Web.UI.WebControls.DropDownList ddlCarType;
        protected System.Web.UI.WebControls.DropDownList ddValidateStatus;
        protected System.Web.UI.WebControls.DropDownList ddIsValidate;
        protected System.Web.UI.WebControls.DropDownList ddIsBlock;
        protected System.Web.UI.WebControls.DropDownList ddIsVipUser;
        protected System.Web.UI.WebControls.CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selProvince;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected System.Web.UI.HtmlControls.HtmlSelect selVil;
        protected System.Web.UI.WebControls.HiddenField hfProvince;
        protected System.Web.UI.WebControls.HiddenField hfCity;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.HiddenField hfVillage;
        protected System.Web.UI.WebControls.HiddenField hfVid;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.DropDownList ddlRecentDay;
        protected System.Web.UI.WebControls.TextBox txtNum;
        protected System.Web.UI.WebControls.TextBox txtNum2;
        protected System.Web.UI.WebControls.CheckBox cbvip;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.WebControls.Button btnExportAll;
        protected System.Web.UI.WebControls.Button btnReshedWorkerLeavel;
        protected System.Web.UI.WebControls.DropDownList ddltxtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Serves as the key of the Session entry that holds searchDic, as the cookie name for the
        /// page size, and as the page code given to ChkUserRole.
        /// </summary>
        public string pageCode = "workervip_list";
        // 工人查询条件
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the current page of workers, filled by BindData; it stays empty until BindData
        /// runs.
        /// </summary>
        public List<UserWorker> workerList = new List<UserWorker>();
        /// <summary>
        /// The field is static, so one value is shared by every request and every user in the
        /// application. It starts empty, btnExportAll_Click sets it and ToAjax returns it.
        /// </summary>
        public static string DivState = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // This test can only hide btnExport, and the lines below hide both export buttons and
            // the refresh button on every request.
            if (!this.GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }

            btnReshedWorkerLeavel.Visible = false;

            // Users who hold the Export right on this page lose the ddlCarType1 element. BindData
            // applies the same right test to add a fixed car type condition.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Export.ToString()))
            {
                ddlCarType1.Visible = false;
            }

            btnExportAll.Visible = false;
            btnExport.Visible = false;
            // The dropdowns are bound only on the first request, and before InitSearch, because
            // InitSearch selects items by value and would find none in an empty list. On postbacks
            // the items are kept in view state and the click handlers run the query.
            if (!IsPostBack)
            {
                this.BindCarDropData();
                this.BindWorkerLeavel();
                this.BindWorktype();
                this.InitSearch();
            }
        }
        /// <summary>
        /// 初始化查询
        /// </summary>
        private void InitSearch()
        {
            // When nothing is saved, this is a first visit: LoadSearch reads the controls' default
            // values, saves them and queries. Otherwise the saved filters are copied back into the
            // controls and the query is run again.
            if (Session[pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                // The keys read below with the indexer throw if they are absent, so the stored
                // dictionary must hold every one of them. LoadSearch writes them all; carType,
                // userLeavelId, star, end, check and cbvip are tested with ContainsKey first.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // 更改页码
                string page = DTRequest.GetString("page");
                // A page number in the query string, as put into the pager links by BindData,
                // replaces the saved page. Without one, the saved page is shown again.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }

                // 从session中取参数值显示在查询框中
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];
                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"]; 
                // For a value that is no longer in the list, FindByValue returns null and IndexOf
                // gives -1. A SelectedIndex of -1 clears the selection instead of failing, as an
                // unknown SelectedValue can.
                if (searchDic.ContainsKey("carType"))
                    ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["carType"]));
                if (searchDic.ContainsKey("userLeavelId"))
                    ddlWorkerLeavel.SelectedIndex = ddlWorkerLeavel.Items.IndexOf(ddlWorkerLeavel.Items.FindByValue(searchDic["userLeavelId"]));
                txtKey.Text = searchDic["key"];
                ddValidateStatus.SelectedValue = searchDic["validateStatus"];
                ddIsValidate.SelectedValue = searchDic["isValidate"];
                ddIsBlock.SelectedValue = searchDic["isBlock"];   
                ddIsVipUser.SelectedValue = searchDic["isVipUser"];
                ddlRecentDay.SelectedValue =  searchDic["recentDay"];
                txtNum.Text = searchDic["orderNum"];
                txtNum2.Text = searchDic["orderNum2"];
                // Code 0 is the "all types" placeholder added by BindWorktype, so an empty saved
                // work type falls back to it.
                if (!string.IsNullOrEmpty(searchDic["workType"].ToString()))
                {
                    // Page_Load calls BindWorktype before InitSearch, so the list is bound here.
                    ddlWorkertype.SelectedValue = searchDic["workType"].ToString();
                }
                else
                {
                    ddlWorkertype.SelectedValue = "0";
                }
                if (searchDic.ContainsKey("star"))
                    txtStar.Text = searchDic["star"];
                if (searchDic.ContainsKey("end"))
                    txtEnd.Text = searchDic["end"];

                // 为了定位，这里同样还是选择ID
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    // With area checking on, the saved ids go into the hidden fields; otherwise
                    // they are set directly on the province, city and village selects.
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

                // A saved "1" ticks the box, and the box state is then written back, so the stored
                // flag ends up either "1" or empty before BindData reads it.
                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    cbvip.Checked = true;
                }

                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";
                }
                this.BindData();
            }
        }

        /// <summary>
        /// Copies every filter control into searchDic and resets it to page 1, so a new search
        /// always starts on its first page. It then stores the dictionary in Session and runs the
        /// query. The area ids always come from the hidden fields here, and check is written only
        /// when the box is ticked, so a fresh dictionary has no check key when it is unticked.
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
            searchDic["province"] = hfProvince.Value == "-1" ? "-1" : hfProvince.Value;
            searchDic["city"] = hfCity.Value == "-1" ? "-1" : hfCity.Value;
            searchDic["village"] = hfVillage.Value == "-1" ? "-1" : hfVillage.Value;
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
            Session[pageCode] = searchDic;
            this.BindData();
        }
        /// <summary>
        /// 绑定工人列表
        /// </summary>
        public void BindData()
        {
            // 当前页码
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            // Turns searchDic into the condition dictionary that the worker service takes, picks
            // the sort order, fetches one page and renders the pager. A pageSize in the query
            // string is saved to a cookie and used as the fallback size; otherwise the fallback is
            // 20. In both cases GetPageSize prefers a positive cookie value.
            string pageSizes = DTRequest.GetString("pageSize");
            // 每页大小
            int pageSize = 0;
            if (string.IsNullOrEmpty(pageSizes))
            {
                pageSize = this.GetPageSize(20);    // 每页显示的记录数,默认为20
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizes.ToString(), 14400);
                pageSize = this.GetPageSize(StringExt.ToInt(pageSizes));    // 每页显示的记录数
            }
            // 查询条件上
            Dictionary<string, string> propertyDic = new Dictionary<string, string>();
            // Conditions are added only when they are set; for the dropdown filters, -1 means all.
            // For example, lock "-1" adds nothing, while "0" or "1" adds islock. Each key is added
            // at most once per call, so Add never meets a duplicate.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                propertyDic.Add("name", searchDic["key"]);
            }
            // 是否冻结 -1表示查询全部
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                propertyDic.Add("islock", searchDic["lock"]);
            }
            // 审核状态 -1表示查询全部
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                propertyDic.Add("status", searchDic["status"]);
            }
            // 验证状态 -1表示查询全部
            if (StringExt.ToInt(searchDic["skillstatus"]) > -1)
            {
                propertyDic.Add("skillstatus", searchDic["skillstatus"]);
            }
            // 车型
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                propertyDic.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                propertyDic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                propertyDic.Add("trainStatus", searchDic["trainStatus"]);
            }
            // 认证状态 -1表示查询全部   
            if (StringExt.ToInt(searchDic["validateStatus"]) > -1)
            {
                propertyDic.Add("validateStatus", searchDic["validateStatus"]);
            }            
            // 是否已认证 -1表示查询全部   
            if (StringExt.ToInt(searchDic["isValidate"]) > -1)
            {
                propertyDic.Add("isValidate", searchDic["isValidate"]);
            }

            // The VIP condition that follows is always "1", so the list shows only VIP workers
            // whatever ddIsVipUser holds. That dropdown's value is saved but not sent.
            if (StringExt.ToInt(searchDic["isBlock"]) > -1)
            {
                propertyDic.Add("isBlock", searchDic["isBlock"]);
            }
            // 增加vip工人类型
            propertyDic.Add("isVipUser", "1");
            //推送信息完成率
            if (!string.IsNullOrEmpty(searchDic["orderNum"]))
            {
                // Completion rates are typed as percentages and sent as fractions: "85" becomes
                // 0.85. Text that does not parse leaves rate at 0 and sends "0". decimal.ToString
                // follows the current culture.
                decimal rate = 0;
                decimal.TryParse(searchDic["orderNum"], out rate);
                propertyDic.Add("complete", (rate / 100).ToString());
            }
            //推送信息完成率
            if (!string.IsNullOrEmpty(searchDic["orderNum2"]))
            {
                decimal rate = 0;
                decimal.TryParse(searchDic["orderNum2"], out rate);
                propertyDic.Add("complete2", (rate / 100).ToString());
            }

            // Area conditions send names, not ids: each id is looked up with CityService and its
            // name is added. An empty province or a province of "-1" adds nothing.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string provinceName = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    provinceName = new CityService().GetModel(StringExt.ToInt(searchDic["province"])).name;
                }
                propertyDic.Add("province", provinceName);
            }
            // An admin who is tied to an area always gets that area name as the city condition,
            // and the city chosen on the page is ignored. Only admins with no area name can filter
            // by a chosen city.
            var cityName = this.GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(cityName))
            {
                propertyDic.Add("city", cityName);
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    string cityName2 = "-1";
                    if (StringExt.ToInt(searchDic["city"]) != -1)
                    {
                        cityName2 = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    }
                    propertyDic.Add("city", cityName2);
                }
            }
            
            // The village test skips empty and "0", not "-1". A saved "-1" passes it, the inner
            // check then leaves villageName as "-1", and "-1" is sent as the village.
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string villageName = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    villageName = new CityService().GetModel(StringExt.ToInt(searchDic["village"])).name;
                }
                propertyDic.Add("village", villageName);
            }
            if (searchDic.ContainsKey("star"))
            {
                if (!string.IsNullOrEmpty(searchDic["star"]))
                {
                    DateTime tempDateTimeStar = DateTime.Now;
                    // A start date that does not parse is dropped without notice, and so is the
                    // end date below.
                    if (DateTime.TryParse(searchDic["star"], out tempDateTimeStar))
                    {
                        DateTime.TryParse(searchDic["star"], out tempDateTimeStar);
                        propertyDic.Add("star", tempDateTimeStar.ToString());
                    }
                }
            }

            if (searchDic.ContainsKey("end"))
            {
                if (!string.IsNullOrEmpty(searchDic["end"]))
                {
                    DateTime tempDateTimeEnd = DateTime.Now;
                    if (DateTime.TryParse(searchDic["end"], out tempDateTimeEnd))
                    {
                        DateTime.TryParse(searchDic["end"], out tempDateTimeEnd);
                        // The end date moves forward one day, so a date-only entry becomes
                        // midnight after the chosen day. As an upper bound, that covers the whole
                        // chosen day.
                        propertyDic.Add("end", tempDateTimeEnd.AddDays(1).ToString());
                    }
                }
            }
            // Guid.Empty is the id of the placeholder item added by BindWorkerLeavel, so leaving
            // it selected means all levels.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                propertyDic.Add("userLeavelId", searchDic["userLeavelId"]);
            }

            // Users who hold the Export right get an extra cartype condition carrying the code of
            // the worker type named by carType. Dictionary keys are case-sensitive, so it sits
            // beside any carType condition. If no worker type has that name, the value added is
            // null.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Export.ToString()))
            {

                propertyDic.Add("cartype", new WorkerTypeDictionaryService().GetWorkerIdByName(carType)?.code.ToString());
            }

            // The sort follows the sort dropdown itself; on a restored visit, InitSearch has
            // already set it from searchDic. Values 1 to 6 sort by creation time, completion rate
            // or yearly five-star rate, each descending and then ascending. Any other value keeps
            // the newest first. The text is appended to the service's query.
            string strOrder = " order by createTime desc";
            if (ddlWorkerOrderCounts.SelectedValue == "1")
            {
                strOrder = " order by createTime desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "2")
            {
                strOrder = " order by createTime asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "3")
            {
                strOrder = " order by completeRate desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "4")
            {
                strOrder = " order by completeRate asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "5")
            {
                strOrder = " order by yearFiveStarRate desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "6")
            {
                strOrder = " order by yearFiveStarRate asc";
            }

            // Only "1" can reach this point, because cbvip is always stored as "1" or empty.
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                propertyDic.Add("cbvip", searchDic["cbvip"]);
            }

            // The work type is stored as a code but sent as the id of the matching type; "0" is
            // the placeholder for all types.
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                propertyDic.Add("worktype", (new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"])?.id).ToString());
            }
            // 工人列表
            Page<UserWorker> pWorkerList = AppService.UserWorkerService.GetWorkerList(pageIndex, pageSize, propertyDic, strOrder);
            workerList = pWorkerList.Items;
            // Shows the page size in effect, including a size taken from the cookie.
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            //生成分页控件
            string linkUrlFormat = Utils.CombUrlTxt("workervip_list.aspx", "page={0}", "__id__");
            // The pager links lead back to this page with a page value in the query string.
            // InitSearch copies that value into the saved filters before BindData runs again.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, pWorkerList.TotalItems, linkUrlFormat, 8);
        }
        /// <summary>
        /// 绑定查询车辆下拉框
        /// </summary>
        private void BindCarDropData()
        {
            // The placeholder's code of -1 fails the > -1 test in BindData, so leaving it selected
            // adds no car type condition.
            List<CarTypeDictionary> cList = new CarTypeDictionaryService().GetList().ToList();
            cList.Insert(0, new CarTypeDictionary() { code = -1, name = "车型" });
            ddlCarType.DataSource = cList;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }
        /// <summary>
        /// 绑定等级
        /// </summary>
        private void BindWorkerLeavel()
        {
            // The placeholder's Guid.Empty id is the value that BindData treats as all levels.
            List<UserLeavel> cList = new UserLeavelService().GetList().ToList();
            cList.Insert(0, new UserLeavel() { id = Guid.Empty, leavelName = "推送等级" });
            ddlWorkerLeavel.DataSource = cList;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }
        /// <summary>
        /// Binds the worker types by code, with a code 0 placeholder that InitSearch and BindData
        /// treat as all types. It must run before InitSearch restores a saved type.
        /// </summary>
        public void BindWorktype()
        {
            List<WorkerTypeDictionary> cList = new WorkerTypeDictionaryService().GetList().ToList();
            cList.Insert(0, new WorkerTypeDictionary() { code = 0, name = "工种" });
            ddlWorkertype.DataSource = cList;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }
        /// <summary>
        /// 是否已经认证
        /// </summary>
        /// <param name="isValidateType"></param>
        /// <returns></returns>
        public string GetIsValidate(bool isValidateType)
        {
            if (isValidateType)
            {
                return "已上传";
            }
            else
            {
                return "未上传";
            }
        }
        /// <summary>
        /// Each call creates a new OrderService and makes its own lookup of the worker's finished
        /// order count.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {

            OrderService orderservice = new OrderService();
            return orderservice.WorkerFinishedOrder(workerid);
        }
        /// <summary>
        /// 获取验证状态
        /// </summary>
        /// <param name="validateStatus"></param>
        /// <returns></returns>
        public string GetWorkerValidate(int validateStatus)
        {
            // Values 1, 2 and 3 map to pending, passed and failed verification; every other value,
            // 0 included, gives the no-picture text.
            switch (validateStatus)
            {
                #region switch
                case 1:
                    return "待验证";
                case 2:
                    return "验证通过";
                case 3:
                    return "验证不通过";
                default:
                    return "无图片";
                #endregion
            }
        }
        /// <summary>
        /// 获取工人等级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetWorkerLeavel(Guid id)
        {

            // If the service finds no level model, the null-conditional access returns null
            // instead of throwing.
            WorkerLeavelService service = new WorkerLeavelService();
            return service.getLevelModelByUserId(id.ToString())?.leavelName;
        }
        /// <summary>
        /// A new search always restarts at page 1, because LoadSearch resets the page.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 获取工人评分
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public decimal GetWorkerScore(Guid id)
        {
            CommentService service = new CommentService();
            return service.GetWorkerStar(id);
        }

        /// <summary>
        /// 得到每页显示行数
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // The cookie's page size is used only when it parses as a positive integer: "50" gives
            // 50, while "0", "-5", text or a missing cookie give the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }

        //导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Rebuilds part of the filters from the controls and saves them to Session under
            // pageCode, replacing what was stored there. It then exports with a narrower condition
            // set than BindData: no skill, base info, validation or block conditions, and the city
            // is the only area condition.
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
            // With area checking on, the city and village ids come from the hidden fields;
            // otherwise they come from the selects. The province is not captured here.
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
            // 当前页码
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            // 每页大小
            int pageSize = this.GetPageSize(5000);
            // 查询条件上
            Dictionary<string, string> propertyDic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                propertyDic.Add("name", searchDic["key"]);
            }
            // 是否冻结 -1表示查询全部
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                propertyDic.Add("islock", searchDic["lock"]);
            }
            // 审核状态 -1表示查询全部
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                propertyDic.Add("status", searchDic["status"]);
            }
            // 车型
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                propertyDic.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                propertyDic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                propertyDic.Add("trainStatus", searchDic["trainStatus"]);
            }
            // The VIP condition is fixed to "1" here as well.
            propertyDic.Add("isVipUser", "1");
            //推送信息完成率
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) &&
              searchDic.ContainsKey("recentDay") &&
              !searchDic["recentDay"].Equals("") &&
              !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                // The recent-days choice and the order number travel as one value joined by a bar;
                // for example, "7" and "80" give "7|80". It is sent only when both are set and the
                // day choice is neither empty nor the empty Guid text.
                propertyDic.Add("recentDay", searchDic["recentDay"].ToString()
                    + "|"
                    + searchDic["orderNum"].ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                // The city condition applies only when area checking is on, so with it off a city
                // chosen in the select does not filter the export.
                if (isCheckArea.Checked)
                {
                    string cityName2 = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    propertyDic.Add("city", cityName2);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                propertyDic.Add("cbvip", searchDic["cbvip"]);
            }
            // 工人列表
            Page<UserWorker> pWorkerList = AppService.UserWorkerService.GetWorkerList(pageIndex, 5000, propertyDic, " order by createTime desc");
            // The export always holds the first page of at most 5000 rows, newest first, so
            // matching workers beyond that number are left out. Each row carries name, phone, ID
            // card, registration time, frozen state, city and car type, then four status columns
            // and the enabled state.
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
            foreach (var item in pWorkerList.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.idCard;
                dr[3] = item.createTime;
                // The frozen state is written as text here, while the export of all workers writes
                // the raw boolean into the same column.
                dr[4] = item.isBlock ? "已冻结" : "正常";
                dr[5] = item.city;
                dr[6] = GetCarName(item.workerType);
                dr[7] = GetUserPassName(item.baseInfoStatus);
                dr[8] = GetUserPassName(item.bondStatus);
                dr[9] = GetUserPassName(item.trainStatus);
                dr[10] = GetUserPassName(item.status);
                dr[11] = GetUserLockName(item.isBlock);   
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "工人列表");
        }
 
 

        //导出
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // Exports every matching worker with no page limit, through GetAllWorkerList. Its
            // conditions are name, lock, status, car type, base info, bond, training and cbvip.
            // Unlike the list and the paged export, it sends no isVipUser condition and no area
            // condition, though it still saves the city and village from the selects to Session.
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
            // 查询条件上
            Dictionary<string, string> propertyDic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                propertyDic.Add("name", searchDic["key"]);
            }
            // 是否冻结 -1表示查询全部
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                propertyDic.Add("islock", searchDic["lock"]);
            }
            // 审核状态 -1表示查询全部
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                propertyDic.Add("status", searchDic["status"]);
            }
            // 车型
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                propertyDic.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                propertyDic.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                propertyDic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                propertyDic.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                propertyDic.Add("cbvip", searchDic["cbvip"]);
            }
            // 工人列表
            List<UserWorker> pWorkerList = AppService.UserWorkerService.GetAllWorkerList(propertyDic, " order by createTime desc");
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
            foreach (var item in pWorkerList)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.idCard;
                dr[3] = item.createTime;
                // A raw boolean goes into a string column, so the cell holds True or False rather
                // than the text used by the paged export.
                dr[4] = item.isBlock;
                dr[5] = item.city;
                dr[6] = GetCarName(item.workerType);
                dr[7] = GetUserPassName(item.baseInfoStatus);
                dr[8] = GetUserPassName(item.bondStatus);
                dr[9] = GetUserPassName(item.trainStatus);
                dr[10] = GetUserPassName(item.status);
                dr[11] = GetUserLockName(item.isBlock);
                dt.Rows.Add(dr);
            }

            // Sets the static value that ToAjax returns. Because it is static, every later ToAjax
            // call from any user sees this value until it is set again or the application
            // restarts.
            DivState = "116.000000,40.000000-116.000000,40.000000-116.000000,40.000000-";
            ExportExcel(dt, "工人列表");
        }

        /// <summary>
        /// Recomputes the level of each worker listed by UserLeavelCorrelationService, loading each
        /// one by useId and creating two service instances per worker. It then calls LoadSearch, so
        /// the list is shown again from page 1 with the new levels.
        /// </summary>
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> propertyDic = new Dictionary<string, string>();
            List<UserLeavelCorrelation> list = new UserLeavelCorrelationService().GetUserLeavel();

            foreach (UserLeavelCorrelation user in list)
            {
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(user.useId.ToString()));
            }
            this.LoadSearch();
        }

        /// <summary>
        /// A page method that client script can call without a postback. Being static, it cannot
        /// see the page's controls and only returns the shared DivState.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }


        /// <summary>
        /// 批量冻结
        /// </summary>
        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 批量解冻
        /// </summary>
        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }
    }
}
