/*
 * Shows an admin list of worker accounts with a filter form, paging, and Excel export. On the
 * first request it binds the dropdowns from dictionary services. InitSearch then either restores
 * the filters saved in session or has LoadSearch read them from the form. Both paths fill
 * searchDic, which BindData turns into a dictionary of only the filters that are set, plus a sort
 * clause; it then fetches one page and writes the pager HTML. The two export handlers rebuild the
 * filters from the form, save them to session, and write a DataTable that is passed to
 * ExportExcel.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System.Data;
using System.Linq;
using RENVENIX.Common;
using System.Text;
using static RENVENIX.Common.DTEnums;
using System.Web.Services;

namespace RENVENIX.Web.admin.user
{
    public partial class usertblJober_list : ManagePage
    {
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// 页面权限编码
        /// </summary>
        public string pageCode = "usertblJober_list";
        /// <summary>
        /// 搜索条件容器
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the records of the current page once BindData has run; until then it stays an
        /// empty list.
        /// </summary>
        public List<Usertbl> workerList = new List<Usertbl>();
        /// <summary>
        /// The name looked up in BindData to find the worker type code that is added as a filter
        /// for users who have the Hidden permission.
        /// </summary>
        public const string carType = "顺丰车";
        /// <summary>
        /// Static, so one value is shared by every request in the application domain;
        /// btnExportAll_Click sets it and ToAjax returns it.
        /// </summary>
        public static string DivState = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The export button stays visible only when the admin user name contains "admin" as a
            // substring, so "superadmin" also keeps it.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            // These buttons are hidden on every request, postbacks included, before the permission
            // check below can hide more.
            this.btnReshedWorkerLeavel.Visible = false;
            // The Hidden permission also makes BindData add a car type filter, so such users see a
            // narrowed list and lose both the car type selector and the export button.
            if (ChkUserRole(pageCode, ActionEnum.Hidden.ToString()))
            {
                this.ddlCarType1.Visible = false;
                this.btnExport.Visible = false;
            }
            this.btnExportAll.Visible = false;
            // Dropdowns are bound once, and their state then lives in view state. InitSearch runs
            // after the Bind* calls, so it sets selections on the bound lists.
            if (!IsPostBack)
            {
                BindCarDropData();
                BindWorkerLeavel();
                BindWorktype();
                InitSearch();
            }
        }

        /// <summary>
        /// 初始化搜索
        /// </summary>
        private void InitSearch()
        {
            // No saved filters means a first visit in this session; LoadSearch then saves the form
            // defaults and binds the list.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Saved filters are reused, but a "page" value in the query string replaces the
                // saved page, so pager links move through the same result set without resubmitting
                // the form.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                var pageint = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageint))
                {
                    searchDic["page"] = pageint;
                }

                // These indexer reads need the keys to be present in the saved dictionary;
                // LoadSearch writes every one of them.
                this.ddlLock.SelectedValue = searchDic["lock"];
                this.ddlPass.SelectedValue = searchDic["status"];
                this.ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                this.ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
                this.ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                this.ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                this.ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // FindByValue returns null when the saved value is no longer in the list, and
                    // IndexOf(null) returns -1, which clears the selection instead of failing.
                    this.ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["carType"]));
                }
                if (searchDic.ContainsKey("userLeavelId"))
                {
                    this.ddlWorkerLeavel.SelectedIndex = ddlWorkerLeavel.Items.IndexOf(ddlWorkerLeavel.Items.FindByValue(searchDic["userLeavelId"]));
                }
                this.txtKey.Text = searchDic["key"];
                this.ddValidateStatus.SelectedValue = searchDic["validateStatus"];
                this.ddIsValidate.SelectedValue = searchDic["isValidate"];
                this.ddIsBlock.SelectedValue = searchDic["isBlock"];
                this.ddIsVipUser.SelectedValue = searchDic["isVipUser"];

                this.ddlRecentDay.SelectedValue = searchDic["recentDay"];
                this.txtNum.Text = searchDic["orderNum"];
                // An empty saved work type falls back to "0", the value of the placeholder item
                // that BindWorktype inserts.
                if (!string.IsNullOrEmpty(searchDic["workType"].ToString()))
                {
                    this.ddlWorkertype.SelectedValue = searchDic["workType"].ToString();
                }
                else
                {
                    this.ddlWorkertype.SelectedValue = "0";
                }
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                // A "check" of "1" means the area was picked through the checkbox path, so
                // province, city and village go back into the hidden fields; otherwise they go
                // back into the select controls.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfProvince.Value = searchDic["province"];
                    this.hfCity.Value = searchDic["city"];
                    this.hfVillage.Value = searchDic["village"];
                }
                else
                {
                    this.selProvince.Value = searchDic["province"];
                    this.selCity.Value = searchDic["city"];
                    this.selVil.Value = searchDic["village"];
                }
                // The checkbox is restored from the saved flag and the flag is then rewritten from
                // the checkbox, so the stored value ends up as either "1" or "".
                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    this.cbvip.Checked = true;
                }
                if (this.cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";
                }
                // Binding happens here only on the restore path; the other branch binds inside
                // LoadSearch.
                BindData();
            }
        }

        /// <summary>
        /// 加载搜索条件
        /// </summary>
        private void LoadSearch()
        {
            // Copies every filter control into searchDic and resets the page to "1", so each new
            // search starts on the first page.
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["skillstatus"] = this.ddlSkillPass.SelectedValue;
            searchDic["workerOrderCounts"] = this.ddlWorkerOrderCounts.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            searchDic["province"] = hfProvince.Value == "-1" ? "-1" : hfProvince.Value;
            searchDic["city"] = hfCity.Value == "-1" ? "-1" : hfCity.Value;
            searchDic["village"] = hfVillage.Value == "-1" ? "-1" : hfVillage.Value;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = this.ddIsVipUser.SelectedValue;
            searchDic["orderNum"] = this.txtNum.Text;
            searchDic["recentDay"] = this.ddlRecentDay.SelectedValue;
            searchDic["userLeavelId"] = this.ddlWorkerLeavel.SelectedValue;
            searchDic["workType"] = this.ddlWorkertype.SelectedValue;
            // "check" is written only when the box is ticked; InitSearch reads a missing key as
            // unticked.
            if (this.isCheckArea.Checked)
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
            // The filters are saved before binding, so the pager links, which reload the page with
            // only "page" in the query, can find them again.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            //获取页码
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            //获取每页条数
            var pageint = DTRequest.GetString("pageSize");
            // GetPageSize prefers a positive page size stored in the cookie and uses its argument
            // only as a fallback; for example, with no cookie and pageSize=50 the result is 50.
            int pageSize = 0;
            if (string.IsNullOrEmpty(pageint))
            {
                pageSize = GetPageSize(30);
            }
            else
            {
                // A page size given in the query is stored in the cookie under pageCode, so later
                // requests without the parameter keep it.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageint.ToString(), 14400);
                pageSize = GetPageSize(pageint.ToInt());
            }
            // Only active filters get a key in param; an absent key means that GetJoberList
            // receives no value for that filter.
            Dictionary<string, string> param = new Dictionary<string, string>();
            //工人姓名or手机号
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            //冻结状态
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
            //审核状态
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                param.Add("status", searchDic["status"]);
            }
            //技师等级
            if (StringExt.ToInt(searchDic["skillstatus"]) > -1)
            {
                param.Add("skillstatus", searchDic["skillstatus"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                param.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                param.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                param.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                param.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["validateStatus"]) > -1)
            {
                param.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (StringExt.ToInt(searchDic["isValidate"]) > -1)
            {
                param.Add("isValidate", searchDic["isValidate"]);
            }
            if (StringExt.ToInt(searchDic["isBlock"]) > -1)
            {
                param.Add("isBlock", searchDic["isBlock"]);
            }
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                param.Add("isVipUser", searchDic["isVipUser"]);
            }
            // Recent days and order count go into one value joined by "|"; for example, recentDay
            // "7" and orderNum "3" give "7|3". The value is added only when both are set and
            // recentDay is not the empty Guid string.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                param.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            //省·or直辖市
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                // The selected province id is turned into its name through CityService, so the
                // param carries a name; if the value converts to -1, the literal "-1" is sent
                // instead.
                var provinceStr = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    provinceStr = (new CityService()).GetModel(searchDic["province"].ToInt()).name;
                }
                param.Add("province", provinceStr);
            }
            //市
            var adminArea = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(adminArea))
            {
                if (adminArea.Contains(","))
                {
                    param.Add("city", adminArea.Split(',')[0]);
                }
                else
                {
                    param.Add("city", adminArea);
                }
            }
            else
            {
                // City follows the same id-to-name conversion as province, but only for admins who
                // are not bound to an area.
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    var cityStr = "-1";
                    if (StringExt.ToInt(searchDic["city"]) != -1)
                    {
                        cityStr = (new CityService()).GetModel(searchDic["city"].ToInt()).name;
                    }
                    param.Add("city", cityStr);
                }
            }

            //区
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                var villageStr = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    villageStr = (new CityService()).GetModel(searchDic["village"].ToInt()).name;
                }
                param.Add("village", villageStr);
            }
            //开始时间
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                // Start text that does not parse as a date adds no start filter.
                DateTime stardt;
                if (!DateTime.TryParse(searchDic["star"], out stardt))
                {
                    stardt = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out stardt);
                    param.Add("star", stardt.ToString());
                }
            }
            //结束时间
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime enddt;
                // The end bound sent on is the parsed date plus one day; end text that does not
                // parse is dropped.
                if (DateTime.TryParse(searchDic["end"], out enddt))
                {
                    DateTime.TryParse(searchDic["end"], out enddt);
                    param.Add("end", enddt.AddDays(1).ToString());
                }

            }

            // Skips the "推送等级" placeholder, whose id is Guid.Empty as set in BindWorkerLeavel.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                param.Add("userLeavelId", searchDic["userLeavelId"]);
            }
            //只可以看到非顺丰工人
            if (ChkUserRole(pageCode, ActionEnum.Hidden.ToString())) {
                // This adds the key "cartype", which is distinct from the "carType" key above
                // because the default dictionary comparer is case-sensitive, so both can be
                // present without Add throwing. If no entry matches the name, the value is null.
                string shunFengName = carType;
                ZWorkerTypeDictionary dictionary= (new ZWorkerTypeDictionaryService()).GetWorkerIdByName(shunFengName);
                param.Add("cartype", dictionary?.code.ToString());
            }

            // The sort comes from the control rather than searchDic; "3" sorts by heartworktime
            // descending, "4" ascending, and any other value by createTime descending. On the
            // restore path InitSearch has already set the control.
            string order = " order by createTime desc";
            if (this.ddlWorkerOrderCounts.SelectedValue == "3")
            {
                order = " order by heartworktime desc";
            }
            else if (this.ddlWorkerOrderCounts.SelectedValue == "4")
            {
                order = " order by heartworktime asc";
            }

            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                param.Add("cbvip", searchDic["cbvip"]);
            }
            
            // The selected work type code is mapped to the id of its dictionary entry, and that id
            // is what the query receives as "worktype".
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                var workerId = (new ZWorkerTypeDictionaryService()).GetModelByWorkerCode(searchDic["workType"])?.id;
                param.Add("worktype", workerId.ToString());
            }

            // GetJoberList returns one page of Items together with TotalItems, and the pager uses
            // TotalItems to count the pages.
            Page<Usertbl> workers = new UsertblService().GetJoberList(pageIndex, pageSize, param, order);
            this.workerList = workers.Items;
            this.ddltxtPageNum.SelectedValue = pageSize.ToString();
            //页码
            string pageUrl = Utils.CombUrlTxt("userTblJober_list.aspx", "page={0}", "__id__");
            // Pager links point back to this page with the page number in the query. At most 8
            // page links are shown.
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, workers.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Adds a placeholder with code -1 at index 0, so "no car type" has the value -1, which the
        /// &gt; -1 test in BindData leaves out.
        /// </summary>
        private void BindCarDropData() {
            List<CarTypeDictionary> dictionaries = (new CarTypeDictionaryService()).GetList().ToList();
            dictionaries.Insert(0,new CarTypeDictionary() {
                code = -1,
                name = "车型"
            });
            ddlCarType.DataSource = dictionaries;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }

        private void BindWorkerLeavel()
        {
            // The placeholder id is Guid.Empty, which BindData treats as "no level filter".
            List<UserLeavel> dictionaries = (new UserLeavelService()).GetList().ToList();
            dictionaries.Insert(0, new UserLeavel()
            {
                id = Guid.Empty,
                leavelName = "推送等级"
            });
            ddlWorkerLeavel.DataSource = dictionaries;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }

        /// <summary>
        /// 绑定工种
        /// </summary>
        public void BindWorktype()
        {
            // The placeholder code 0 matches both the "0" skip in BindData and the fallback in
            // InitSearch.
            List<ZWorkerTypeDictionary> workertypes = (new ZWorkerTypeDictionaryService()).GetList().ToList();
            workertypes.Insert(0, new ZWorkerTypeDictionary()
            {
                code = 0,
                name = "工种"
            });
            this.ddlWorkertype.DataSource = workertypes;
            this.ddlWorkertype.DataTextField = "name";
            this.ddlWorkertype.DataValueField = "code";
            this.ddlWorkertype.DataBind();
        }
        /// <summary>
        /// Maps the flag to the "已上传" (uploaded) or "未上传" (not uploaded) label.
        /// </summary>
        public string GetIsValidate(bool isValidateType)
        {
            if (isValidateType == true)
            {
                return "已上传";
            }
            return "未上传";
        }
        /// <summary>
        /// Runs a fresh OrderService query on each call, with no caching here.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {
            return new OrderService().WorkerFinishedOrder(workerid);
        }

        /// <summary>
        /// Statuses 1, 2 and 3 map to pending, passed and failed; any other value, 0 included,
        /// gives the "无图片" (no image) label.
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
        /// Returns null when no level record is found, because of the null-conditional access.
        /// </summary>
        public string GetWorkerLeavel(Guid id)
        {
            return (new WorkerLeavelService()).getLevelModelByUserId(id.ToString())?.leavelName;
        }
        #region 事件/逻辑

        /// <summary>
        /// 查询
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // Re-reads the whole form and resets to page 1, replacing whatever filters were saved
            // in session.
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the id to CommentService and returns its star value unchanged.
        /// </summary>
        public decimal GetWorkerScore(Guid id)
        {
            return new CommentService().GetWorkerStar(id);
        }

        /// <summary>
        /// A cookie value of "50" gives 50; a missing cookie, a non-numeric value or anything that
        /// is not positive gives the default.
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

        #region 导出Excel
        /// <summary>
        /// Starts from the filters saved in session when they exist, lays the current form values
        /// over them, saves the result, and then exports at most 5000 rows from page 1, newest
        /// registrations first.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
             searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = this.ddIsVipUser.SelectedValue;
            searchDic["recentDay"] = this.ddlRecentDay.SelectedValue;
            searchDic["orderNum"] = this.txtNum.Text;
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["skillstatus"] = this.ddlSkillPass.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            // City and village are read from the hidden fields or from the selects, depending on
            // the area checkbox, the same split that InitSearch uses.
            if (this.isCheckArea.Checked)
            {
                searchDic["city"] = hfCity.Value;
                searchDic["village"] = hfVillage.Value;
            }
            else
            {
                searchDic["village"] = this.selVil.Value;
                searchDic["city"] = this.selCity.Value;
            }

            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;
            //获取页码
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            //获取每页条数
            int pageSize = GetPageSize(5000);
            Dictionary<string, string> param = new Dictionary<string, string>();
            //工人姓名or手机号
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            //冻结状态
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
            //审核状态
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                param.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                param.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                param.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                param.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                param.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (StringExt.ToInt(searchDic["isVipUser"]) > -1)
            {
                param.Add("isVipUser", searchDic["isVipUser"]);
            }
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                param.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            //市
            // An admin tied to an area always exports that city, as in BindData.
            var adminArea = GetAdminInfo().areaname;
            // Without a comma, Split returns a single element, so [0] is the whole area string;
            // this gives the same city as the two branches in BindData.
            if (!string.IsNullOrEmpty(adminArea))
            {
                param.Add("city", adminArea.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                // Without the area checkbox, no city filter is added here, even when a city is
                // selected.
                if (isCheckArea.Checked)
                {
                    string cityStr = (new CityService()).GetModel(searchDic["city"].ToInt()).name;
                    param.Add("city", cityStr);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                param.Add("cbvip", searchDic["cbvip"]);
            }
            Page<Usertbl> workers = new UsertblService().GetJoberList(pageIndex, 5000, param, " order by createTime desc");
            // The column order defines the dr indexes below: name, phone, city, company, service,
            // registration time, last active, status.
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("城市");
            dt.Columns.Add("公司");
            dt.Columns.Add("服务内容");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("最近活跃");
            dt.Columns.Add("状态");
            foreach (Usertbl model in workers.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = model.tel;
                dr[2] = model.city;
                dr[3] = model.companyName;
                dr[4] = model.serviceContent;
                dr[5] = model.createTime;
                dr[6] = model.heartworktime;
                // The status column shows the lock label for isLock.
                dr[7] = GetUserLockName(model.isLock);
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "工人列表");
        }
        /// <summary>
        /// Builds its filters on the searchDic field, which is a new dictionary on each request,
        /// not on the one saved in session, and then overwrites the saved filters with it.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["isVipUser"] = this.ddIsVipUser.SelectedValue;
            searchDic["recentDay"] = this.ddlRecentDay.SelectedValue;
            searchDic["orderNum"] = this.txtNum.Text;
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["skillstatus"] = this.ddlSkillPass.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            searchDic["city"] = this.selCity.Value;
            searchDic["village"] = this.selVil.Value;
            searchDic["cbvip"] = cbvip.Checked ? "1" : "";
            Session[pageCode] = searchDic;  
            Dictionary<string, string> param = new Dictionary<string, string>();
            //工人姓名or手机号
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            //冻结状态
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
            //审核状态
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                param.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                param.Add("carType", searchDic["carType"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                param.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["bondStatus"]) > -1)
            {
                param.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (StringExt.ToInt(searchDic["trainStatus"]) > -1)
            {
                param.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                param.Add("cbvip", searchDic["cbvip"]);
            }
            // Fetches every matching worker at once, with no page limit, newest registrations
            // first.
            List<UserWorker> workers = RENVENIX.Content.Service.AppService.UserWorkerService.GetAllWorkerList(param, " order by createTime desc");
            // Twelve columns, indexed 0 to 11 in the loop below.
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
            foreach (UserWorker model in workers)
            {
                DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = model.tel;
                dr[2] = model.idCard;
                dr[3] = model.createTime;
                // This column holds the raw isBlock value, while column 11 holds its label.
                dr[4] = model.isBlock;
                dr[5] = model.city;
                dr[6] = GetCarName(model.workerType);
                dr[7] = GetUserPassName(model.baseInfoStatus);
                dr[8] = GetUserPassName(model.bondStatus);
                dr[9] = GetUserPassName(model.trainStatus);
                dr[10] = GetUserPassName(model.status);
                dr[11] = GetUserLockName(model.isBlock);
                dt.Rows.Add(dr);
            }
            // Sets the shared static string that ToAjax returns, just before the export is
            // written.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dt, "工人列表");
        }
        #endregion
        /// <summary>
        /// For each user-level correlation, loads the worker by useId and recalculates their level
        /// info, then rebinds the list with the current form filters through LoadSearch.
        /// </summary>
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            List<UserLeavelCorrelation> correlations= (new UserLeavelCorrelationService()).GetUserLeavel();
            foreach (UserLeavelCorrelation correlation in correlations)
            {
                new RENVENIX.Content.Service.UserWorkerService().SetWorkerLeavelInfo((new RENVENIX.Content.Service.UserWorkerService()).GetById(correlation.useId.ToString()));
            }
            LoadSearch();
        }
        /// <summary>
        /// A page method that client script can call; it returns whatever value of DivState any
        /// request last set.
        /// </summary>
        [WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        /// <summary>
        /// 冻结
        /// </summary>
        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 解冻
        /// </summary>
        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
