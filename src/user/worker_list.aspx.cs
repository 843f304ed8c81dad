/*
 * Serves an admin page that lists workers in pages, filtered by dropdowns, text boxes and a
 * province/city/village picker, and exports the matching workers to Excel. Filter values live in a
 * string dictionary stored in Session under pageCode. LoadSearch copies the controls into it,
 * InitSearch copies it back into the controls when the page is opened again, and BindData turns it
 * into a parameter dictionary for the worker service, filling workerList and the pager HTML. The
 * export handlers rebuild the dictionary from the controls, save it and write a DataTable through
 * ExportExcel. The page size travels in the "pageSize" query value and is remembered in a cookie
 * read by GetPageSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// Relies on the ManagePage base for GetAdminInfo, ChkUserRole, ExportExcel and the other
    /// helpers called without a qualifier below.
    /// </summary>
    public class worker_list : ManagePage
    {
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Used three ways: as the Session key holding searchDic, as the cookie name for the
        /// remembered page size, and as the page code passed to ChkUserRole.
        /// </summary>
        public string pageCode = "worker_list";
        /// <summary>
        /// Search state keyed by filter name, with every value kept as a string. Numeric dropdowns
        /// use "-1" or less for "no filter", and the worker type uses "0". A new page instance
        /// starts with an empty dictionary, so on a postback it holds nothing until LoadSearch or
        /// an export handler fills it.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Rows of the current page, assigned by BindData from the service result; it stays empty
        /// on any request that does not reach BindData.
        /// </summary>
        public List<UserWorker> workerList = new List<UserWorker>();
        #region 指定车型分配条件
        /// <summary>
        /// The worker type name looked up in BindData for users who hold the apply_export right;
        /// its code becomes the "cartype" filter for them.
        /// </summary>
        public const string carType = "顺丰车";
        #endregion
        #region 控件声明
        /// <summary>
        /// Designer control fields: ASP.NET binds each to the server control with the same ID, and
        /// their current values are the only filter input LoadSearch and the export handlers read.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// ddlBaseInfoStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;

        /// <summary>
        /// ddlBondStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlBondStatus;

        /// <summary>
        /// ddlWorkertype 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkertype;

        /// <summary>
        /// ddlTrainStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlTrainStatus;

        /// <summary>
        /// ddlPass 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlPass;

        /// <summary>
        /// ddlSkillPass 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlSkillPass;

        /// <summary>
        /// ddlWorkerLeavel 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkerLeavel;

        /// <summary>
        /// ddlWorkerOrderCounts 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkerOrderCounts;

        /// <summary>
        /// ddlLock 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlLock;

        /// <summary>
        /// ddlCarType1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCarType1;

        /// <summary>
        /// ddlCarType 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;

        /// <summary>
        /// ddValidateStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddValidateStatus;

        /// <summary>
        /// ddIsValidate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddIsValidate;

        /// <summary>
        /// ddIsBlock 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddIsBlock;

        /// <summary>
        /// ddIsVipUser 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddIsVipUser;

        /// <summary>
        /// isCheckArea 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;

        /// <summary>
        /// selProvince 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlSelect selProvince;

        /// <summary>
        /// selCity 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        /// <summary>
        /// selVil 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlSelect selVil;

        /// <summary>
        /// hfProvince 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfProvince;

        /// <summary>
        /// hfCity 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        /// <summary>
        /// hfId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfId;

        /// <summary>
        /// hfVillage 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfVillage;

        /// <summary>
        /// hfVid 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfVid;

        /// <summary>
        /// txtKey 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtKey;

        /// <summary>
        /// txtStar 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtStar;

        /// <summary>
        /// txtEnd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtEnd;

        /// <summary>
        /// ddlRecentDay 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlRecentDay;

        /// <summary>
        /// txtNum 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtNum;

        /// <summary>
        /// cbvip 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBox cbvip;

        /// <summary>
        /// btnSearch 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnSearch;

        /// <summary>
        /// btnExport 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnExport;

        /// <summary>
        /// btnExportAll 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnExportAll;

        /// <summary>
        /// btnReshedWorkerLeavel 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnReshedWorkerLeavel;

        /// <summary>
        /// ddltxtPageNum 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddltxtPageNum;

        /// <summary>
        /// PageContent 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Contains is a case-sensitive substring test, so a name such as "superadmin" keeps
            // the export button visible, while "Admin" does not.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            // Hidden for everyone before the role check, so this button's visibility does not
            // depend on the admin.
            btnReshedWorkerLeavel.Visible = false;

            // Users with the apply_export right lose the car-type selector and the export button;
            // for the same users, BindData adds the fixed worker-type filter taken from carType.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.apply_export.ToString()) == true)
            {
                ddlCarType1.Visible = false;
                btnExport.Visible = false;
            }

            btnExportAll.Visible = false;
            // Dropdown lists are bound and the list is filled only on the first GET. On postbacks,
            // view state keeps the lists, and the clicked handler decides whether BindData runs.
            if (!IsPostBack)
            {
                // InitSearch runs after the three Bind* calls, so the saved car type, level and
                // work type are selected in the bound lists.
                BindCarDropData();
                BindWorkerLeavel();
                BindWorktype();
                InitSearch();
            }
        }
        #region 搜索部分
        /// <summary>
        /// Chooses between a fresh search from the controls' default values and replaying the
        /// search saved in Session.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Every key read by an indexer below is written by LoadSearch. A saved dictionary
                // that lacks one of them throws KeyNotFoundException here.
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // Pager links carry only "page", so this overrides the saved page number while
                // keeping every saved filter. For example, clicking page 3 stores "3" and BindData
                // then requests page 3.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // SelectedValue throws ArgumentOutOfRangeException when the value is not among the
                // list's items, so saved values must match the items in the markup.
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["status"];
                ddlSkillPass.SelectedValue = searchDic["skillstatus"];
                ddlWorkerOrderCounts.SelectedValue = searchDic["workerOrderCounts"];

                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // Lookup that tolerates misses: FindByValue returns null for an unknown code,
                    // IndexOf then gives -1, and SelectedIndex -1 clears the selection instead of
                    // throwing. This matters because these lists are data-bound and their items
                    // can change.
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
                // An empty saved work type falls back to "0", the placeholder item inserted by
                // BindWorktype.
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
                // With area checking on, the saved ids go into the hidden fields; otherwise they
                // are set straight onto the three select elements.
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
                // Normalizes the saved flag to exactly "1" or "", the two values BindData tests
                // for.
                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                else
                {
                    searchDic["cbvip"] = "";
                }
                // BindData is called here only in the Session branch; in the other branch
                // LoadSearch calls it itself.
                BindData();
            }
        }
        /// <summary>
        /// Takes a snapshot of every filter control, resets to page 1 so that a new search never
        /// opens on a stale page, saves the snapshot to Session and then binds the list.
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
            // Both branches of each ternary yield the hidden field value, so the raw hidden value,
            // including "-1", is what gets stored.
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
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["userLeavelId"] = ddlWorkerLeavel.SelectedValue;
            searchDic["workType"] = ddlWorkertype.SelectedValue;
            // The "check" key is written only when the box is ticked. Each caller of this method
            // starts with a fresh searchDic, so an unticked box leaves the key absent, and
            // InitSearch treats an absent key as "off".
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
        #endregion
        //工人数据列表
        public void BindData()
        {
            // Builds the service query from searchDic, then fills workerList and the pager. The
            // page number falls back to 1 when the saved value is not an integer.
            int page = StringExt.ToInt(searchDic["page"], 1);
            var pageSize = DTRequest.GetString("pageSize");

            int _pageSize = 0;
            // Without a "pageSize" query value, the size comes from the cookie, or 30 if the
            // cookie holds nothing usable. For example, a cookie of "50" gives 50 rows per page.
            if (string.IsNullOrEmpty(pageSize))
            {
                _pageSize = GetPageSize(30);
            }
            else
            {
                // Saves the requested size to the cookie before the size is resolved; GetPageSize
                // still prefers a positive cookie value and uses the parsed query value only as
                // its fallback.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                _pageSize = GetPageSize(StringExt.ToInt(pageSize)); //每页数量
            }

            // Only filters with real values are added. For example, lock "-1" adds nothing, while
            // lock "0" adds islock=0. The keys here must match the names the worker service
            // expects, which are not always the searchDic names: "key" becomes "name" and "lock"
            // becomes "islock".
            Dictionary<string, string> param = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                param.Add("status", searchDic["status"]);
            }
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
            // Recent-day and order-count form one combined value in the shape
            // "recentDay|orderNum", for example "7|3". It is sent only when both parts are present
            // and the day value is neither empty nor the empty-Guid string.
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") &&
                !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                param.Add("recentDay", searchDic["recentDay"].ToString()
                    + "|" + searchDic["orderNum"].ToString());
            }
            // Province is stored as an id but sent as the name read from CityService. If the id
            // parses to -1, the literal "-1" is sent in its place.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string p = "-1";
                if (StringExt.ToInt(searchDic["province"]) != -1)
                {
                    p = new CityService().GetModel(StringExt.ToInt(searchDic["province"])).name;
                }
                param.Add("province", p);
            }
            // An admin with an area name always gets that city as the filter, which overrides the
            // city picked on the page. For a comma-separated value such as "X,Y", only "X" is
            // used.
            string a = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(a))
            {
                if (a.Contains(","))
                {
                    param.Add("city", a.Split(',')[0]);
                }
                else
                {
                    param.Add("city", a);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    string c = "-1";
                    if (StringExt.ToInt(searchDic["city"]) != -1)
                    {
                        c = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    }
                    param.Add("city", c);
                }
            }

            // Village is compared with "0" rather than "-1", so a stored "-1" passes this test,
            // skips the lookup and is sent as the literal "-1".
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string v = "-1";
                if (StringExt.ToInt(searchDic["village"]) != -1)
                {
                    v = new CityService().GetModel(StringExt.ToInt(searchDic["village"])).name;
                }
                param.Add("village", v);
            }
            // A start date that cannot be parsed adds no start filter; only a valid date is
            // re-serialized with DateTime.ToString in the current culture.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                if (!DateTime.TryParse(searchDic["star"], out star))
                {
                    star = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out star);
                    param.Add("star", star.ToString());
                }
            }
            // The end bound sent is the day after the entered date: an entered day D becomes D+1
            // at the same time of day.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    param.Add("end", end.AddDays(1).ToString());
                }
            }
            // Skips the "推送等级" placeholder, whose value is the empty Guid inserted by
            // BindWorkerLeavel.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(Guid.Empty.ToString())
                                                      && !searchDic["userLeavelId"].Equals(""))
            {
                param.Add("userLeavelId", searchDic["userLeavelId"]);
            }
            // Uses the key "cartype", which differs only in case from "carType" above. The
            // dictionary compares keys case-sensitively, so both can be present. When no worker
            // type has the carType name, the value added is null.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.apply_export.ToString()) == true)
            {
                int? code = new WorkerTypeDictionaryService().GetWorkerIdByName(carType)?.code;
                param.Add("cartype", code == null ? null : code.ToString());
            }
            // Order clause passed as text to the service. It is read from the dropdown rather than
            // searchDic; on the InitSearch path the dropdown has already been set from searchDic,
            // so the two agree.
            string order = " order by createTime desc";
            //订单量降序
            if (ddlWorkerOrderCounts.SelectedValue == "1")
            {
                order = " order by totalAmount desc";
            }
            //订单量升序
            else if (ddlWorkerOrderCounts.SelectedValue == "2")
            {
                order = " order by totalAmount asc";
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                param.Add("cbvip", searchDic["cbvip"]);
            }
            // The saved work type is a code, but the filter sent is that type's Guid id. When the
            // lookup finds nothing, the null Guid? turns into an empty string.
            if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
            {
                Guid? wokerType = new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"])?.id;
                param.Add("worktype", wokerType.ToString());
            }

            // One page of results; Items becomes the rendered rows, and TotalItems drives the
            // pager.
            Page<UserWorker> pageList = AppService.UserWorkerService.GetWorkerList(page, _pageSize, param, order);

            workerList = pageList.Items;
            // Setting SelectedValue requires the resolved size to be one of ddltxtPageNum's items;
            // any other value throws ArgumentOutOfRangeException.
            ddltxtPageNum.SelectedValue = _pageSize.ToString();
            // Link template for the pager; "__id__" is the token handed to OutPageList for each
            // page number.
            string pageUrl = Utils.CombUrlTxt("worker_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, page, pageList.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// 绑定车型
        /// </summary>
        private void BindCarDropData()
        {
            // The placeholder item has code -1, which the "> -1" test in BindData treats as no
            // car-type filter.
            List<CarTypeDictionary> carTypes = new CarTypeDictionaryService().GetList().ToList();
            carTypes.Insert(0, new CarTypeDictionary { code = -1, name = "车型" });
            ddlCarType.DataSource = carTypes;
            ddlCarType.DataTextField = "name";
            ddlCarType.DataValueField = "code";
            ddlCarType.DataBind();
        }
    
        /// <summary>
        /// 绑定工人等级
        /// </summary>
        private void BindWorkerLeavel()
        {
            // The placeholder level uses Guid.Empty as its value, which BindData's userLeavelId
            // check excludes.
            List<UserLeavel> userLeavels = new UserLeavelService().GetList().ToList();
            userLeavels.Insert(0, new UserLeavel { id = Guid.Empty, leavelName = "推送等级" });
            ddlWorkerLeavel.DataSource = userLeavels;
            ddlWorkerLeavel.DataTextField = "leavelName";
            ddlWorkerLeavel.DataValueField = "id";
            ddlWorkerLeavel.DataBind();
        }

        public void BindWorktype()
        {
            List<WorkerTypeDictionary> wklist = new WorkerTypeDictionaryService().GetList().ToList(); ;
            // The placeholder work type has code 0, which matches both the "0" fallback in
            // InitSearch and the "!= \"0\"" test in BindData.
            wklist.Insert(0, new WorkerTypeDictionary { code = 0, name = "工种" });
            ddlWorkertype.DataSource = wklist;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
        }

        public string GetIsValidate(bool isValidateType)
        {
            // Display text for a flag: true gives "已上传", and false gives "未上传".
            return isValidateType == true ? "已上传" : "未上传";
        }

        public int GetFinishedCount(string workerid)
        {
            // Each call creates an OrderService and runs its count for that worker id.
            return new OrderService().WorkerFinishedOrder(workerid);
        }
        public string GetWorkerValidate(int validateStatus)
        {
            // Codes 1 to 3 map to their texts; any other value, 0 included, gives "无图片".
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
        /// 工人级别
        /// </summary>
        public string GetWorkerLeavel(Guid id)
        {
            // Returns null when the service finds no level for the worker, so the caller must
            // accept a null name.
            var model = new WorkerLeavelService().getLevelModelByUserId(id.ToString());
            return model?.leavelName;
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // A fresh search: controls are re-read, the page is reset to 1, and the result is
            // saved over the previous Session state.
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {

        }

        public decimal GetWorkerScore(Guid id)
        {
            // Each call creates a CommentService and returns its star value for the worker.
            return new CommentService().GetWorkerStar(id);
        }

        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Only a positive integer in the cookie wins. For example, a cookie of "0" or "abc"
            // returns _default_size, and "20" returns 20.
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
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved search when Session still holds one, otherwise from this
            // request's dictionary. Every key read below is assigned first, so an empty fallback
            // still works.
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
            // The area source follows the checkbox: hidden fields when area checking is on, the
            // select elements otherwise.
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

            // The export always starts at page 1 and asks the service for up to 5000 rows in one
            // call.
            int page = StringExt.ToInt(searchDic["page"], 1);
            int _pageSize = GetPageSize(5000);

            // Builds a smaller filter set than BindData: skill status, validation, block state,
            // province, village, dates, level and work type are saved but not applied here, so the
            // export can contain more workers than the list shows.
            Dictionary<string, string> param = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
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
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") &&
                !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                param.Add("recentDay", searchDic["recentDay"].ToString()
                    + "|" + searchDic["orderNum"].ToString());
            }
            // An admin tied to an area always exports that city, as in BindData. Otherwise a city
            // filter is applied here only when area checking is on.
            string a = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(a))
            {
                param.Add("city", a.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                // Without an admin area, a saved city filters the export only while area checking
                // is on, and its id is resolved to a name first.
                if (isCheckArea.Checked)
                {
                    string c = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    param.Add("city", c);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                param.Add("cbvip", searchDic["cbvip"]);
            }
            // The order is fixed by creation time; the order-count sort chosen on the page does
            // not apply to exports.
            Page<UserWorker> pageList = AppService.UserWorkerService.GetWorkerList(page, 5000, param, " order by createTime desc");

            //构造表
            System.Data.DataTable dt = new System.Data.DataTable();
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
            // The columns are filled by index, so their order must stay in line with the
            // Columns.Add calls above.
            foreach (var model in pageList.Items)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = model.tel;
                dr[2] = model.idCard;
                dr[3] = model.createTime;
                // The block flag becomes text here: "已冻结" for true, and "正常" otherwise.
                dr[4] = model.isBlock == true ? "已冻结" : "正常";
                dr[5] = model.city;
                dr[6] = GetCarName(model.workerType);
                dr[7] = GetUserPassName(model.baseInfoStatus);
                dr[8] = GetUserPassName(model.bondStatus);
                dr[9] = GetUserPassName(model.trainStatus);
                dr[10] = GetUserPassName(model.status);
                dr[11] = GetUserLockName(model.isBlock);
                dt.Rows.Add(dr);
            }
            // Turns the table into the Excel output, using "工人列表" as its name.
            ExportExcel(dt, "工人列表");
        }
        protected void btnExportAll_Click(object sender, EventArgs e)
        {

            // Unlike btnExport_Click, this handler starts from the page's own searchDic, which is
            // empty on a postback, so the dictionary saved below holds only the keys set here.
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

            // Applies only name, lock, status, car type, the three review states and the VIP flag.
            // City and village are saved but not sent.
            Dictionary<string, string> param = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                param.Add("islock", searchDic["lock"]);
            }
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
            // Fetches every matching worker in one unpaged call, with no row cap.
            List<UserWorker> pageList = AppService.UserWorkerService.GetAllWorkerList(param, " order by createTime desc");

            //构造表
            System.Data.DataTable dt = new System.Data.DataTable();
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
            foreach (var model in pageList)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr[0] = model.name;
                dr[1] = model.tel;
                dr[2] = model.idCard;
                dr[3] = model.createTime;
                // The raw bool goes into the cell here, where btnExport_Click writes its display
                // text.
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
            // DivState is static, so this fixed string becomes visible to every later ToAjax call
            // in the application, from any user, until it is assigned again.
            DivState = "116.300000,40.000000-116.300000,40.000000-116.300000,40.000000-";
            ExportExcel(dt, "工人列表");
        }
        #endregion

        #region 重算工人级别
        protected void btnReshedWorkerLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Recomputes the level of every worker that appears in the user-level link list, one
            // worker at a time.
            List<UserLeavelCorrelation> UserLevelList = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (var model in UserLevelList)
            {
                // Each pass creates two service instances, one to load the worker by the link's
                // useId and one to store the recomputed level.
                new UserWorkerService().SetWorkerLeavelInfo(new UserWorkerService().GetById(model.useId.ToString()));
            }
            // Reloads the list from the current controls, so the new levels show and the search is
            // saved again starting at page 1.
            LoadSearch();
        }
        #endregion

        #region 地图展示
        /// <summary>
        /// div状态记录
        /// </summary>
        public static string DivState = "";
        /// <summary>
        /// 获取div状态记录
        /// </summary>
        [WebMethod]
        public static string ToAjax()
        {
            // Page method callable from client script. It returns the shared static value, which
            // is whatever any request last assigned, or "" before the first assignment.
            return DivState;
        }
        #endregion

        #region 批量冻结

        protected void btnFreez_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region 批量解冻
        protected void btnThaw_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
