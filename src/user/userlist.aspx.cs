/*
 * Serves an admin page that lists worker accounts with many filters, paging and a spreadsheet
 * export. The chosen filters live in searchDic, a string dictionary kept in Session under
 * pageCode. LoadSearch copies the controls into it and InitSearch copies it back into the
 * controls, and both end in BindData. BindData turns searchDic into a second dictionary of only
 * the active filters, dropping placeholder values such as -1, Guid.Empty or 0. It turns area ids
 * into names and asks UsertblService.GetWorkerList2 for one page. The export handlers rebuild
 * their own filter dictionaries and write the rows to a DataTable through ExportExcel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Repository;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using Newtonsoft.Json;

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// Page class for the worker list, built on ManagePage. The dropdowns must be data-bound before
    /// any code selects values in them, so Page_Load binds them before InitSearch runs.
    /// </summary>
    public class usertbl_list : ManagePage
    {

        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Serves as the Session key for the saved filters, the cookie name for the page size and
        /// the permission code given to ChkUserRole.
        /// </summary>
        public string pageCode = "usertbl_list";
        //配置查询条件的字典
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        //工人列表
        public List<Usertbl> workerList = new List<Usertbl>();
        //顺丰车类型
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
        protected HiddenField hfProvince;
        protected HiddenField hfCity;
        protected HiddenField hfId;
        protected HiddenField hfVillage;
        protected HiddenField hfVid;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected DropDownList ddlRecentDay;
        protected TextBox txtNum;
        protected CheckBox cbvip;
        protected Button btnSearch;
        protected Button btnExport;
        protected Button btnExportAll;
        protected Button btnReshedWorkerLeavel;
        protected DropDownList ddltxtPageNum;
        protected HtmlGenericControl PageContent;

        /// <summary>
        /// Sets button visibility on every request, postbacks included, because visibility is reset
        /// each time. The dropdowns are filled only on the first GET, so on a postback the user's
        /// selections come back from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The single export button shows only when the admin's user name contains "admin", and
            // the PerCar rule below can hide it again.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;

            }
            // Both of these buttons are hidden for every admin, so their click handlers cannot be
            // reached from the rendered page.
            btnReshedWorkerLeavel.Visible = false;
            // Admins with the PerCar permission lose the car type selector and the export button,
            // because BindData already forces a worker-type filter for them.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.PerCar.ToString()))//PerCar
            {
                this.ddlCarType1.Visible = false;
                this.btnExport.Visible = false;
            }
           
            this.btnExportAll.Visible = false;

            // The dropdowns must be bound before InitSearch, because restoring saved filters sets
            // SelectedValue and SelectedIndex on these same lists.
            if (!IsPostBack)
            {
                //绑定车型的信息
                BindCarDropData();
                BindWorkerLeavel();
                BindWorktype();

                //加载搜索条件
                InitSearch();
            }
        }

        /// <summary>
        /// On a first visit with no saved filters, this takes the control defaults through
        /// LoadSearch. Otherwise it pushes the saved filters back into the controls and binds the
        /// list, so leaving and returning keeps the search.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Reuses the dictionary stored by LoadSearch or an export handler, and reads its
                // keys directly. A key that is missing here throws KeyNotFoundException.
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // A page number in the query string, taken from the pager links that BindData
                // builds, takes the place of the stored page. Following "page=3" shows page 3 with
                // the same filters.
                string pageQ = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageQ))
                {
                    searchDic["page"] = pageQ;
                }
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];
                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];

                //如果有这个值在执行
                if (searchDic.ContainsKey("carType"))
                {
                    this.ddlCarType.SelectedIndex = this.ddlCarType.Items.IndexOf(this.ddlCarType.Items.FindByValue(searchDic["carType"]));
                }
                if (searchDic.ContainsKey("userLeavelId"))
                {
                    this.ddlWorkerLeavel.SelectedIndex = this.ddlWorkerLeavel.Items.IndexOf(this.ddlWorkerLeavel.Items.FindByValue(searchDic["userLeavelId"]));
                }

                txtKey.Text = searchDic["key"];
                ddValidateStatus.SelectedValue = searchDic["validateStatus"];
                ddIsValidate.SelectedValue = searchDic["isValidate"];
                ddIsBlock.SelectedValue = searchDic["isBlock"];
                ddIsVipUser.SelectedValue = searchDic["isVipUser"];
                ddlRecentDay.SelectedValue = searchDic["recentDay"];
                txtNum.Text = searchDic["orderNum"];


                // An empty work type falls back to "0", the code of the placeholder item that
                // BindWorktype inserts first.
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
                // With the area checkbox on, the saved ids go back into the hidden fields.
                // Otherwise they go straight into the province, city and village selects.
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
                // The checkbox is restored from the saved "1", and then the stored value is
                // written back in the normal form of "1" or an empty string.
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
                BindData();
            }
        }

        /// <summary>
        /// Builds a fresh search from the current controls and saves it to Session. Page is set to
        /// "1", so a changed filter always starts on the first page, then the list is bound.
        /// </summary>
        private void LoadSearch()
        {
         
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text.ToString();
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["workerOrderCounts"] = ddlWorkerOrderCounts.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // Area values come from the hidden fields in every case. InitSearch restores them into
            // the selects when "check" is absent.
            searchDic["province"] = hfProvince.Value == "-1" ? "-1" : hfProvince.Value;
            searchDic["city"] = hfCity.Value == "-1" ? "-1" : hfCity.Value;
            searchDic["village"] = hfVillage.Value == "-1" ? "-1" : hfVillage.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue.ToString();
            searchDic["isBlock"] = ddIsBlock.SelectedValue.ToString();
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue.ToString();
            searchDic["orderNum"] = txtNum.Text;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["userLeavelId"] = ddlWorkerLeavel.SelectedValue;
            searchDic["workType"] = ddlWorkertype.SelectedValue;

            // The "check" key is only added when the box is ticked, and InitSearch treats a
            // missing key as unticked.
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
            BindData();
        }
        
        /// <summary>
        /// Fills workerList and the pager from searchDic. The page size comes from a "pageSize"
        /// query value if there is one, then from a positive cookie value, then from the default of
        /// 30.
        /// </summary>
        public void BindData()
        {
            int page = StringExt.ToInt(searchDic["page"], 1);
            //获取出url中是否有每页条数的值
            string pageQ = DTRequest.GetString("pageSize");

            int pagesize = 0;
            if (string.IsNullOrEmpty(pageQ))
            {
                pagesize = GetPageSize(30); //没有数据的话每次进来都查询30条数据
            }
            else
            {
                // Keeps the chosen page size in a cookie so later visits without the query value
                // reuse it.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageQ.ToString(), 14400);
                pagesize = GetPageSize(pageQ.ToInt());
            }

            // Filter keys for GetWorkerList2. Only active filters are added, so an absent key
            // means "any".
            Dictionary<string, string> dics = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dics.Add("name", searchDic["key"]);
            }
            // Numeric dropdowns use -1 as "any". A lock value of "0" adds islock=0, while "-1"
            // adds nothing.
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dics.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dics.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["skillstatus"]) > -1)
            {
                dics.Add("skillstatus", searchDic["skillstatus"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dics.Add("carType", searchDic["carType"]);
            }

            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                dics.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dics.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dics.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["validateStatus"]) > -1)
            {
                dics.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (StringExt.ToInt(searchDic["isValidate"]) > -1)
            {
                dics.Add("isValidate", searchDic["isValidate"].ToString());
            }
            if (StringExt.ToInt(searchDic["isBlock"]) > -1)
            {
                dics.Add("isBlock", searchDic["isBlock"].ToString());
            }
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                dics.Add("isVipUser", searchDic["isVipUser"].ToString());
            }

            // Combines the period and the order count into one value, "day|count". A recent day of
            // "7" with an order count of "3" is sent as "7|3". The filter is added only when both
            // are filled in and the period is not the empty Guid.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !(searchDic["recentDay"]).Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dics.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            // The filter sends the province's name, not its id. Each id is looked up through
            // CityService, and an empty value or "-1" sends no filter.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string provinceName = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    provinceName = new CityService().GetModel(StringExt.ToInt(searchDic["province"])).name;
                }
                dics.Add("province", provinceName);
            }

            // An admin tied to an area is always limited to that city, whatever city was picked.
            // For a comma-separated list only the first entry is used.
            string cityCookie = GetAdminInfo().areaname;

            if (!string.IsNullOrEmpty(cityCookie))
            {
                if (cityCookie.Contains(","))
                {
                    dics.Add("city", cityCookie.Split(',')[0]);
                }
                else
                {
                    dics.Add("city", cityCookie);
                }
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
                    dics.Add("city", cityName);
                }
            }

            // The village uses "0" as its "any" value. A village of "-1" passes this test, keeps
            // villageName as "-1" and is sent as "-1".
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string villageName = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    villageName = new CityService().GetModel(StringExt.ToInt(searchDic["village"])).name;
                }
                dics.Add("village", villageName);
            }

            // A start date that cannot be parsed adds no filter. A valid one is sent as
            // DateTime.ToString in the server culture.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime start;
                if (!DateTime.TryParse(searchDic["star"], out start))
                {
                    start = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out start);
                    dics.Add("star", start.ToString());
                }
            }
            // One day is added to the end date, so a range ending on a given day includes that
            // whole day up to the next midnight.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    dics.Add("end", end.AddDays(1).ToString());
                }
            }
            // Guid.Empty is the value of the placeholder item from BindWorkerLeavel, so it means
            // "any level".
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                dics.Add("userLeavelId", searchDic["userLeavelId"].ToString());
            }
            // The double negation means the admin has PerCar. The lowercase "cartype" key is
            // separate from "carType" because dictionary keys are case-sensitive, so both filters
            // can be sent together.
            if (!(!ChkUserRole(pageCode, DTEnums.ActionEnum.PerCar.ToString())))
            {
                dics.Add("cartype", new ZWorkerTypeDictionaryService().GetWorkerIdByName(carType)?.code.ToString());
            }

            // The list defaults to the newest created first. Options "3" and "4" of the
            // order-count dropdown sort by heartworktime instead. This reads the control, which
            // InitSearch has already set from searchDic before it calls here.
            string orderby = " order by createTime desc";


            if (ddlWorkerOrderCounts.SelectedValue.Equals("3"))
            {
                orderby = " order by heartworktime desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue.Equals("4"))
            {
                orderby = " order by heartworktime asc";
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dics.Add("cbvip", searchDic["cbvip"]);
            }
            // The filter sends the id of the worker-type record found by its code, not the code
            // that was selected in the dropdown.
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                var modelWork = new ZWorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"]);

                dics.Add("worktype", (modelWork?.id).ToString());
            }

            // Returns one page of items along with TotalItems, the full match count that the pager
            // needs.
            var list = new UsertblService().GetWorkerList2(page, pagesize, dics, orderby);
            workerList = list.Items;


            ddltxtPageNum.SelectedValue = pagesize.ToString();
            // The pager link pattern carries page={0} with "__id__" as the slot that OutPageList
            // fills. Following such a link reaches InitSearch, which reads the page number from
            // the query string.
            string pageUrl = Utils.CombUrlTxt("userlist.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pagesize, page, list.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 绑定查询的车型
        /// </summary>
        private void BindCarDropData()
        {
            var source = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder has code -1, which BindData's "> -1" test reads as no car type
            // filter.
            source.Insert(0, new CarTypeDictionary() { code = -1, name = "车型" });
            ddlCarType.DataSource = source;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }
        /// <summary>
        /// 绑定工人推送等级
        /// </summary>
        private void BindWorkerLeavel()
        {
            var source = new UserLeavelService().GetList().ToList();
           
            // The placeholder's Guid.Empty id is the value BindData skips when it builds the level
            // filter.
            source.Insert(0, new UserLeavel() { id = Guid.Empty, leavelName = "推送等级" });

            ddlWorkerLeavel.DataSource = source;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }
        
        /// <summary>
        /// 绑定工种类型
        /// </summary>
        public void BindWorktype()
        {
            var source = new ZWorkerTypeDictionaryService().GetList().ToList();
            // The placeholder's code 0 is the value InitSearch falls back to and BindData skips.
            source.Insert(0, new ZWorkerTypeDictionary() { code =  0, name = "工种" });  

            ddlWorkertype.DataSource = source;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }

        /// <summary>
        /// 通过value值返回身份证验证
        /// </summary>
        /// <param name="isValidateType"></param>
        /// <returns></returns>
        public string GetIsValidate(bool isValidateType)
        {
            // A true value gives the "uploaded" label and a false value falls to the default "not
            // uploaded" label.
            switch (isValidateType)
            {
                default:
                    return "未上传";
                case true:
                    return "已上传";
            }
        }
        /// <summary>
        /// 获取工人已完成订单
        /// </summary>
        /// <param name="workerid"></param>
        /// <returns></returns>
        public int GetFinishedCount(string workerid)
        {
            // Creates a new OrderService on each call and returns the completed-order count for
            // that worker id.
            return new OrderService().WorkerFinishedOrder(workerid);
        }



        /// <summary>
        /// 通过value值返回验证状态
        /// </summary>
        /// <param name="validateStatus"></param>
        /// <returns></returns>
        public string GetWorkerValidate(int validateStatus)
        {
            // Statuses 1, 2 and 3 map to pending, passed and failed. Any other value, 0 included,
            // gives the "no image" label.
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


        public string GetWorkerLeavel(Guid id)
        {
            // Returns null when the worker has no level record, because of the null-conditional
            // operator.
            return new WorkerLeavelService().getLevelModelByUserId(id.ToString())?.leavelName;
        }

        /// <summary>
        /// 搜索工人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // A new search reads the controls again and sets the page back to 1.
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
           
        }

        //获取工人评分
        public decimal GetWorkerScore(Guid id)
        {
            // Passes the worker id straight to CommentService and returns its star score.
            return new CommentService().GetWorkerStar(id);
        }

        #region 返回每页数据数
        /// <summary>
        /// A cookie value that parses to a positive number wins. A cookie of "50" gives 50, while
        /// "0", a negative number or a non-number gives the default, such as 30 in BindData.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pageSizeCookie;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSizeCookie))
            {
                if (pageSizeCookie > 0)
                    return pageSizeCookie;
            }
            return _default_size;
        }
        #endregion

        #region 导出EXCEL
        /// <summary>
        /// Exports the current filters to a sheet. The handler re-reads the controls, saves them to
        /// Session and fetches one page of up to 5000 rows. This export applies a narrower set of
        /// filters than BindData: province is not used, and, unless the admin is tied to an area,
        /// the city applies only when the area checkbox is checked.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved search when there is one, so keys this handler does not set,
            // such as "userLeavelId", are kept. Without a saved search it uses the page's own
            // empty dictionary.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            searchDic["validateStatus"] = ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = ddIsValidate.SelectedValue;
            searchDic["isBlock"] = ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = ddIsVipUser.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;
            searchDic["workerOrderCounts"] = ddlWorkerOrderCounts.SelectedValue;
            searchDic["workType"] = ddlWorkertype.SelectedValue;

            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text.ToString();
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // The area comes from the hidden fields when the checkbox is ticked and from the
            // selects otherwise, which is how InitSearch restores them.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
                searchDic["province"] = hfProvince.Value;
                searchDic["city"] = hfCity.Value;
                searchDic["village"] = hfVillage.Value;
            }
            else
            {
                searchDic["province"] = selProvince.Value;
                searchDic["village"] = selVil.Value;
                searchDic["city"] = selCity.Value;
            }

            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;

            // Page is always 1 here, because it was set to "1" just above.
            int page = StringExt.ToInt(searchDic["page"], 1);
            int pagesize = GetPageSize(5000);
            Dictionary<string, string> dics = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dics.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dics.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dics.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dics.Add("carType", searchDic["carType"]);
            }

            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                dics.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dics.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dics.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                dics.Add("isVipUser", searchDic["isVipUser"].ToString());
            }

            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !(searchDic["recentDay"]).Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dics.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            // An admin tied to an area always exports that city, as in BindData.
            string cityCookie = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(cityCookie))
            {
                dics.Add("city", cityCookie.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                if (isCheckArea.Checked)
                {
                    // The city id is turned into its name through CityService, the same way
                    // BindData does it.
                    string provinceName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    dics.Add("city", provinceName);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dics.Add("cbvip", searchDic["cbvip"]);
            }
            // Export rows are always ordered newest first, whatever sort option is chosen on the
            // list.
            string orderby = " order by createTime desc";
            var list = new UsertblService().GetWorkerList2(page, 5000, dics, orderby = " order by createTime desc");


            var excel = new DataTable();
            excel.Columns.Add("姓名");
            excel.Columns.Add("手机");
            excel.Columns.Add("城市");
            excel.Columns.Add("公司");
            excel.Columns.Add("服务内容");
            excel.Columns.Add("注册时间");
            excel.Columns.Add("最近活跃");
            excel.Columns.Add("状态");

            // Columns are written by position. dr[0] to dr[7] must keep the order of the
            // Columns.Add calls above.
            foreach (Usertbl item in list.Items)
            {
                var dr = excel.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.city;
                dr[3] = item.companyName;
                dr[4] = item.serviceContent;
                dr[5] = item.createTime;
                dr[6] = item.heartworktime;
                // The status column is the display text for isLock.
                dr[7] = GetUserLockName(item.isLock);
                excel.Rows.Add(dr);
            }

            // Hands the table and the sheet name to ExportExcel to send to the browser.
            ExportExcel(excel, "工人列表");
        }
        /// <summary>
        /// Exports every matching worker without paging, with twelve columns. It starts from this
        /// request's own dictionary, not from the saved search. Only the name, lock, status, car
        /// type, base info, bond, training and VIP filters are sent to GetAllWorkerList. The other
        /// keys it sets, such as city, village and recentDay, are only saved to Session.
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
            searchDic["key"] = txtKey.Text.ToString();
            searchDic["page"] = "1";
            searchDic["status"] = ddlPass.SelectedValue;
            searchDic["skillstatus"] = ddlSkillPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;

            searchDic["city"] = selCity.Value;
            searchDic["village"] = selVil.Value;

            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            // Replaces the saved search with this dictionary. It has no province, check, workType
            // or userLeavelId keys, and InitSearch reads some of those keys directly.
            Session[pageCode] = searchDic;

            Dictionary<string, string> dics = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dics.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                dics.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dics.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                dics.Add("carType", searchDic["carType"]);
            }

            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                dics.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                dics.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                dics.Add("trainStatus", searchDic["trainStatus"]);
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dics.Add("cbvip", searchDic["cbvip"]);
            }
            string orderby = " order by createTime desc";
            var list = RENVENIX.Content.Service.AppService.UserWorkerService.GetAllWorkerList(dics, orderby = " order by createTime desc");

            var excel = new DataTable();
            excel.Columns.Add("姓名");
            excel.Columns.Add("手机");
            excel.Columns.Add("身份证号");
            excel.Columns.Add("注册时间");
            excel.Columns.Add("是否冻结");
            excel.Columns.Add("注册城市");
            excel.Columns.Add("车型");
            excel.Columns.Add("基础信息审核");
            excel.Columns.Add("保证金状态");
            excel.Columns.Add("培训");
            excel.Columns.Add("认证");
            excel.Columns.Add("启用状态");

            // Columns are filled by position, so dr[0] to dr[11] must match the order of the
            // Columns.Add calls above.
            foreach (UserWorker item in list)
            {
                var dr = excel.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.idCard;
                dr[3] = item.createTime;
                dr[4] = item.isBlock;
                dr[5] = item.city;
                // The car type column shows the name for workerType, and the four review columns
                // show pass-state text for their status values.
                dr[6] = GetCarName(item.workerType);
                dr[7] = GetUserPassName(item.baseInfoStatus);
                dr[8] = GetUserPassName(item.bondStatus);
                dr[9] = GetUserPassName(item.trainStatus);
                dr[10] = GetUserPassName(item.status);
                dr[11] = GetUserLockName(item.isBlock);
                excel.Rows.Add(dr);
            }
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(excel, "工人列表");
        }
        #endregion
        /// <summary>
        /// Recomputes the push level of each worker that appears in the user-level correlation
        /// list, loading the worker by useId first. It then runs LoadSearch so the list shows the
        /// new levels.
        /// </summary>
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dics = new Dictionary<string, string>();
            var list = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (var item in list)
            {

                // Each pass makes two UserWorkerService instances, one to load the worker and one
                // to save its level.
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(item.useId.ToString()));
            }

            LoadSearch();
        }
        /// <summary>
        /// A static field, so one value is shared by all requests and all users of the application,
        /// not held per session.
        /// </summary>
        public static string DivState = "";
        /// <summary>
        /// ASP.NET page methods marked WebMethod must be static. A script on the page can call it
        /// to read the current DivState.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        protected void btnFreez_Click(object sender, EventArgs e)
        { }

        protected void btnThaw_Click(object sender, EventArgs e)
        { }

    }
}
