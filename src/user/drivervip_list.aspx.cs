/*
 * Serves an admin list page of VIP drivers. On the first GET it fills the car type, push level and
 * work type dropdowns. It then either reads the filter controls into searchDic and saves that
 * dictionary in Session under pageCode, or restores the controls from the saved dictionary.
 * BindData turns searchDic into a query dictionary plus an ORDER BY clause, loads one page into
 * workerList and writes the pager HTML. The export handlers re-read the controls, save them to the
 * same Session key and write the results to Excel through a DataTable. The page size is kept in a
 * cookie under pageCode.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Services;
using qrcode = ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Data;
using RENVENIX.Repository;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.POIFS.FileSystem;
namespace RENVENIX.Web.admin.user
{
    public partial class drivervip_list :ManagePage
    {
        public const string carType = "顺丰车";
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Key for three things: the Session entry holding the filters, the cookie holding the page
        /// size, and the role check in Page_Load.
        /// </summary>
        public string pageCode = "drivervip_list";
        /// <summary>
        /// Filter values keyed by names such as "lock", "page" and "city", all stored as strings.
        /// The field is new on every request, so the values only carry over between requests
        /// through Session[pageCode].
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the current page of drivers after BindData has run.
        /// </summary>
        public List<UserBusiness> workerList = new List<UserBusiness>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            btnReshedWorkerLeavel.Visible = false;
            // When ChkUserRole grants the Favorites action on this page code, the ddlCarType1
            // element is hidden.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Favorites.ToString()))
            {
                ddlCarType1.Visible = false;
            }

           
            
                btnExportAll.Visible = false;
                btnExport.Visible = false;
            // Dropdowns are bound only on the first GET; on postbacks, view state keeps their
            // items. InitSearch must run after binding, because it selects items by value.
            if (!IsPostBack)
            {

                BindCarDropData();
                BindWorkerLeavel();
                BindWorktype();
                InitSearch();
            }

        }

        /// <summary>
        /// 初始化查询条件
        /// </summary>
        private void InitSearch()
        {

            // With no saved filters, LoadSearch captures the controls' defaults, saves them and
            // binds. Otherwise the saved filters are pushed back into the controls.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Dictionary<string, string>)Session[pageCode];
                // A "page" value in the query string comes from the pager links. It replaces the
                // stored page, so paging keeps every other filter.
                string page = RENVENIX.Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // These lines index the dictionary directly, so a dictionary saved in Session
                // needs these keys or a KeyNotFoundException is thrown. LoadSearch writes all of
                // them.
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];
                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];
                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // FindByValue returns null when the stored value is no longer among the items,
                    // and IndexOf(null) gives -1. Setting SelectedIndex to -1 clears the
                    // selection, whereas setting SelectedValue to an unknown value would throw.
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
                // An empty work type falls back to "0", the code of the placeholder item that
                // BindWorktype inserts.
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
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                // "check" exists only when the area checkbox was on. In that case the saved area
                // ids go into the hidden fields; otherwise they go into the three select controls.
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
                // The checkbox is only ever set to true just above, so this writes back "1" or ""
                // to match the stored flag.
                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";

                }

                // The restore path binds here; the LoadSearch path binds inside LoadSearch.
                BindData();
            }
        }
        /// <summary>
        /// 加载查询条件
        /// </summary>
        private void LoadSearch()
        {
            // Copies every filter control into searchDic, resets the page to "1", saves the
            // dictionary and binds. Both the search button and the level refresh call this, so
            // each new search starts on page one. Area values are always read from the hidden
            // fields here.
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
            //省市区县查询
            searchDic["province"] = hfProvince.Value;
            searchDic["city"] = hfCity.Value;
            searchDic["village"] = hfVillage.Value;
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
            // No else branch is needed: searchDic starts empty on each request, so a missing
            // "check" key means unchecked, and InitSearch tests it with ContainsKey.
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
            // Keeps the dictionary in Session, so a later first load, such as one from a pager
            // link, restores the same filters.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // Page number from the dictionary, with 1 passed to ToInt as the fallback.
            int pageIndex = searchDic["page"].ToInt(1);
            //获取每页条数
            string pageSizeVale = RENVENIX.Common.DTRequest.GetString("pageSize");

            int pageSize = 0;

            // With no pageSize in the query string, GetPageSize uses the cookie or falls back to
            // 20. A pageSize in the query string is first written to the cookie under pageCode and
            // "RENVENIXPage", and its parsed value becomes the fallback.
            if (string.IsNullOrEmpty(pageSizeVale))
            {

                pageSize = GetPageSize(20);

            }
            else
            {
                RENVENIX.Common.Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeVale.ToString(), 14400);
                pageSize = GetPageSize(pageSizeVale.ToInt());

            }

            // Query passed to GetDriverList. A key is added only when its filter is active.
            // Dropdown placeholders use -1, so the "> -1" tests leave them out: carType "-1" (the
            // BindCarDropData placeholder) is skipped, while "3" is sent.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }

            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dic.Add("status", searchDic["status"]);
            }
            if (searchDic["skillstatus"].ToInt() > -1)
            {
                dic.Add("skillstatus", searchDic["skillstatus"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["carType"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dic.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (searchDic["validateStatus"].ToInt() > -1)
            {
                dic.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (searchDic["isValidate"].ToInt() > -1)
            {
                dic.Add("isValidate", searchDic["isValidate"]);
            }
            if (searchDic["isBlock"].ToInt() > -1)
            {
                dic.Add("isBlock", searchDic["isBlock"]);
            }
            // Always sent as "1", so the list holds only VIP users whatever value ddIsVipUser
            // holds.
            dic.Add("isVipUser", "1");
            //完成单数输入转换
            if (!string.IsNullOrEmpty(searchDic["orderNum"]))
            {
                decimal ordernum = 0;
                decimal.TryParse(searchDic["orderNum"], out ordernum);
                dic.Add("complete", (ordernum / 100).ToString());
            }
            //完成单数2输入转换
            if (!string.IsNullOrEmpty(searchDic["orderNum2"]))
            {
                decimal ordernum2 = 0;
                decimal.TryParse(searchDic["orderNum2"], out ordernum2);
                dic.Add("complete2", (ordernum2 / 100).ToString());
            }
            // The query filters by area name, so the province id is turned into its name through
            // CityService. "-1" is the no-selection value and is excluded.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string p = "-1";
                if (searchDic["province"].ToInt() != -1)
                {
                    p = new CityService().GetModel(searchDic["province"].ToInt()).name;

                }
                dic.Add("province", p);
            }
            // An admin with an areaname is always filtered to that city, and the city chosen on
            // the page is ignored.
            string cityName = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(cityName))
            {
                dic.Add("city", cityName);
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    string c = "-1";
                    if (searchDic["city"].ToInt() != -1)
                    {
                        c = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    }
                    dic.Add("city", c);
                }
            }
            // The village's no-selection value is "0", unlike the "-1" used for province and city.
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string v = "-1";
                if (searchDic["village"].ToInt() != -1)
                {
                    v = new CityService().GetModel(searchDic["village"].ToInt()).name;
                }

                dic.Add("village", v);
            }
            //开始结束时间
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star = DateTime.Now;
                if (!DateTime.TryParse(searchDic["star"], out star))
                {
                    star = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out star);
                    dic.Add("star", star.ToString());
                }
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end = DateTime.Now;
                // The end date is moved one day later, so a date-only value covers the whole end
                // day: an end of the 5th is sent as midnight of the 6th.
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    dic.Add("end", end.AddDays(1).ToString());
                }
            }
            //推送等级
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                dic.Add("userLeavelId", searchDic["userLeavelId"]);
            }
            string sorttxt = " order by createTime desc";

            // The sort is read straight from the dropdown rather than from searchDic. On a
            // restore, InitSearch has already set the dropdown from the stored value. Values 1–6
            // choose the clauses below; any other value keeps createTime desc.
            if (ddlWorkerOrderCounts.SelectedValue == "1")
            {
                sorttxt = " order by createTime desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "2")
            {
                sorttxt = " order by createTime asc";

            }
            else if (ddlWorkerOrderCounts.SelectedValue == "3")
            {
                sorttxt = " order by completeRate desc";

            }
            else if (ddlWorkerOrderCounts.SelectedValue == "4")
            {
                sorttxt = " order by completeRate asc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "5")
            {
                sorttxt = " order by yearFiveStarRate desc";
            }
            else if (ddlWorkerOrderCounts.SelectedValue == "6")
            {
                sorttxt = " order by yearFiveStarRate asc";
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dic.Add("cbvip", searchDic["cbvip"]);
            }

            // The returned Page supplies Items, the current page's rows, and TotalItems, the total
            // count the pager needs.
            RENVENIX.Repository.Page<UserBusiness> areaList = RENVENIX.Content.Service.AppService.UserBusinessService.GetDriverList(pageIndex, pageSize, dic, sorttxt);
            this.workerList = areaList.Items;
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            // The pager links go back to this page with "__id__" in the page parameter standing
            // for each page number. InitSearch reads that parameter on the next load.
            string pageUrl = RENVENIX.Common.Utils.CombUrlTxt("drivervip_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(pageSize, pageIndex, areaList.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 车辆下拉
        /// </summary>
        private void BindCarDropData()
        {
            List<CarTypeDictionary> carlist = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder's code -1 makes BindData leave the car type out of the query.
            carlist.Insert(0, new CarTypeDictionary()
            {
                code = -1,
                name = "车型"
            });
            ddlCarType.DataSource = carlist;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }

        /// <summary>
        /// 推送等级下拉
        /// </summary>
        private void BindWorkerLeavel()
        {
            List<UserLeavel> carlist = new UserLeavelService().GetList().ToList();
            // The placeholder's id Guid.Empty makes BindData leave the push level out of the
            // query.
            carlist.Insert(0, new UserLeavel()
            {
                id = Guid.Empty,
                leavelName = "推送等级"
            });
            ddlWorkerLeavel.DataSource = carlist;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }
        public void BindWorktype()
        {
            List<WorkerTypeDictionary> carlist = new WorkerTypeDictionaryService().GetList().ToList();
            // The placeholder's code 0 is the value InitSearch selects when no work type is
            // stored.
            carlist.Insert(0, new WorkerTypeDictionary()
            {
                code = 0,
                name = "工种"
            });
            ddlWorkertype.DataSource = carlist;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }
        /// <summary>
        /// Turns the upload flag into the uploaded or not-uploaded label.
        /// </summary>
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
        /// Creates a new OrderService on every call and returns its finished-order count for the
        /// worker id.
        /// </summary>
        public int GetFinishedCount(string workerid)
        {
            return new OrderService().WorkerFinishedOrder(workerid);
        }

        /// <summary>
        /// Codes 1, 2 and 3 map to pending, passed and failed. Any other value, 0 included, shows
        /// the no-image label.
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
        public decimal GetWorkerScore(Guid id)
        {
            return new CommentService().GetWorkerStar(id);
        }
        public string GetWorkerLeavel(Guid id)
        {
            // The null-conditional gives null when no level model is found for the user.
            return new WorkerLeavelService().getLevelModelByUserId(id.ToString())?.leavelName;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // Goes through LoadSearch, so a new search re-reads all controls and starts on page 1.
            LoadSearch();
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-reads a subset of the filters, saves them to Session, fetches the first page with
        /// 5000 rows from UserWorkerService and exports 12 columns to Excel. The page-size cookie
        /// does not affect the row count here.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            #region 筛选功能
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
            // With the area checkbox on, the city comes from the hidden field; otherwise it comes
            // from the select. The city reaches the query only in the checked case, further down.
            if (isCheckArea.Checked)
            {
                searchDic["city"] = hfCity.Value;
                searchDic["village"] =   hfVillage.Value;
            }
            else
            {
                searchDic["village"] = selVil.Value;
                searchDic["city"] = selCity.Value;
            }
           
          
            Session[pageCode] = searchDic;

            #endregion

            int pageIndex = searchDic["page"].ToInt(1);
            //获取每页条数
            int pageSize = GetPageSize(5000);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }

            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dic.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                dic.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dic.Add("trainStatus", searchDic["trainStatus"]);
            }
            dic.Add("isVipUser", "1");

            // Recent days and order count are sent together as "recentDay|orderNum", for example
            // "7|10", and only when both are set.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dic.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                if (this.isCheckArea.Checked)
                {
                    // The city id is looked up and sent as a name, matching how BindData filters
                    // by area.
                    string c = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    dic.Add("city", c);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dic.Add("cbvip", searchDic["cbvip"]);
            }
            RENVENIX.Repository.Page<UserWorker> areaList = RENVENIX.Content.Service.AppService.UserWorkerService.GetWorkerList(pageIndex, 5000, dic, " order by createTime desc");
            // The column order must match the row indices 0–11 filled in the loop.
            DataTable table = new DataTable();
            table.Columns.Add("姓名");
            table.Columns.Add("手机");
            table.Columns.Add("身份证");
            table.Columns.Add("注册时间");
            table.Columns.Add("是否冻结");
            table.Columns.Add("城市");
            table.Columns.Add("车型");
            table.Columns.Add("基础信息审核");
            table.Columns.Add("保证金状态");
            table.Columns.Add("培训");
            table.Columns.Add("认证");
            table.Columns.Add("启用状态");
            foreach (UserWorker user in areaList.Items)
            {
                DataRow newrow = table.NewRow();
                newrow[0] = (user.name);
                newrow[1] = (user.tel);
                newrow[2] = (user.idCard);
                newrow[3] = (user.createTime);
                // The frozen flag is written as a text label here.
                newrow[4] = (user.isBlock ? "已冻结" : "正常");
                newrow[5] = (user.city);
                newrow[6] = (GetCarName(user.workerType));
                newrow[7] = (GetUserPassName(user.baseInfoStatus));
                newrow[8] = (GetUserPassName(user.bondStatus));
                newrow[9] = (GetUserPassName(user.trainStatus));
                newrow[10] = (GetUserPassName(user.status));
                newrow[11] = (GetUserLockName(user.isBlock));

                table.Rows.Add(newrow);
            }
            ExportExcel(table, "工人列表");

        }

        /// <summary>
        /// Exports every matching worker without paging, through GetAllWorkerList. The filters
        /// applied are key, lock, pass status, car type, the three review statuses and the VIP
        /// checkbox flag. City and village are saved to Session but are not added to the query.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            #region 筛选功能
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
            Session[pageCode] = searchDic;
            #endregion

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                dic.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dic.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                dic.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                dic.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                dic.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dic.Add("cbvip", searchDic["cbvip"]);
            }
            List<UserWorker> workers = RENVENIX.Content.Service.AppService.UserWorkerService.GetAllWorkerList(dic, " order by createTime desc");
            DataTable table = new DataTable();
            table.Columns.Add("姓名");
            table.Columns.Add("手机");
            table.Columns.Add("身份证号");
            table.Columns.Add("注册时间");
            table.Columns.Add("是否冻结");
            table.Columns.Add("注册城市");
            table.Columns.Add("车型");
            table.Columns.Add("基础信息审核");
            table.Columns.Add("保证金状态");
            table.Columns.Add("培训");
            table.Columns.Add("认证");
            table.Columns.Add("启用状态");
            foreach (UserWorker user in workers)
            {
                DataRow newrow = table.NewRow();
                newrow[0] = (user.name);
                newrow[1] = (user.tel);
                newrow[2] = (user.idCard);
                newrow[3] = (user.createTime);
                // In this export the frozen flag is written as the raw bool.
                newrow[4] = (user.isBlock);
                newrow[5] = (user.city);
                newrow[6] = (GetCarName(user.workerType));
                newrow[7] = (GetUserPassName(user.baseInfoStatus));
                newrow[8] = (GetUserPassName(user.bondStatus));
                newrow[9] = (GetUserPassName(user.trainStatus));
                newrow[10] = (GetUserPassName(user.status));
                newrow[11] = (GetUserLockName(user.isBlock));

                table.Rows.Add(newrow);
            }
            // Sets the static value that ToAjax returns to any later caller.
            DivState = "120.000000,30.000000-120.000000,30.000000-120.000000,30.000000-";
            ExportExcel(table, "工人列表");
        }

        /// <summary>
        /// Static, so every request and every user share the same value.
        /// </summary>
        public static string DivState = "";
        /// <summary>
        /// Page method callable from client script. It returns whatever DivState currently holds.
        /// </summary>
        [WebMethod]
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

        /// <summary>
        /// A positive integer in the cookie wins. A missing, zero, negative or unparsable cookie
        /// gives the default: a cookie of "50" gives 50, and "0" with a default of 20 gives 20.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(RENVENIX.Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> pDic = new Dictionary<string, string>();
            List<UserLeavelCorrelation> userLeavels = new UserLeavelCorrelationService().GetUserLeavel();
            // For each level record, the worker is loaded by useId and passed to
            // SetWorkerLeavelInfo. Two separate UserWorkerService instances are created per
            // record.
            foreach (UserLeavelCorrelation _u in userLeavels)
            {
                 new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(_u.useId.ToString()));
            }
            // Rebinds the list after the refresh through LoadSearch, which resets the page to 1.
            LoadSearch();
        }
    }
}
