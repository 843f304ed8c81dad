/*
 * Lists drivers for invitation follow-up, with filters that persist in the session under the page
 * code. On first load the car-type list is bound, and InitSearch either saves the control defaults
 * as the criteria or restores saved criteria into the controls. The search button saves the
 * criteria again from the controls. BindData turns the saved strings into the where-dictionary
 * passed to GetDriverListByInvite, newest first, and renders the pager. Page size comes from a
 * cookie written when the page-size box changes, and the per-row helpers each query the latest
 * invite record or the car type for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Common;
using static RENVENIX.Common.StringExt;
using static RENVENIX.Content.Service.AppService;
namespace RENVENIX.Web.admin.other.driverInvitation
{
    public class driverinvitationpool_list : ManagePage
    {
        public string pageCode = "driverinvitationpool_list";
        /// <summary>
        /// Filter values as strings keyed by filter name; a new empty dictionary each request,
        /// filled by LoadSearch or replaced by the session copy in InitSearch.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<UserBusiness> driverList = new List<UserBusiness>();
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hidValue;

        protected System.Web.UI.WebControls.DropDownList ddlInviteStatus;
        protected System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;
        protected System.Web.UI.WebControls.DropDownList ddlErrorType;
        protected System.Web.UI.WebControls.DropDownList ddlCarType;
        protected System.Web.UI.WebControls.DropDownList ddLastUpdateType;
        protected System.Web.UI.WebControls.DropDownList ddlInviteUser;
        protected System.Web.UI.WebControls.CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected System.Web.UI.WebControls.HiddenField hfCity;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks neither runs, so the search handler does the binding; the car list must
            // be bound before InitSearch restores a car selection by value.
            if (!IsPostBack)
            {
                BindCarDropData();
                InitSearch();
            }

            // The current admin's real name goes into the hidden field on every request; it is
            // null when no admin info comes back.
            this.hidValue.Value = GetAdminInfo()?.real_name;
        }

        #region 载入查询条件
        /// <summary>
        /// 初始化查询条件
        /// </summary>
        private void InitSearch()
        {
            // With nothing saved yet, the control defaults become the first saved criteria.
            if (Session[this.pageCode] == null)
            {
                //初始化查询条件
                LoadSearch();
            }
            else 
            {
                this.searchDic = Session[this.pageCode] as Dictionary<string, string>;
                //处理分页的查询
                string pageParam = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageParam))//如果通过URL传参调用查询，更新查询条件
                {
                    // A page number in the URL, as written by the pager links, overrides the
                    // stored page so BindData fetches that page.
                    this.searchDic["page"] = pageParam;
                }
                // These keys are read without ContainsKey checks because LoadSearch writes every
                // one of them; carType, star and end are checked anyway.
                this.ddlBaseInfoStatus.SelectedValue = this.searchDic["baseInfoStatus"];
                this.ddlInviteStatus.SelectedValue = this.searchDic["inviteStatus"];
                this.ddlErrorType.SelectedValue = this.searchDic["errorType"];
                this.ddlInviteUser.SelectedValue = this.searchDic["inviteUser"];
                if (this.searchDic.ContainsKey("carType"))
                {
                    // Selecting by index through FindByValue does not throw when the saved code is
                    // missing from the list: IndexOf of a null item gives -1.
                    this.ddlCarType.SelectedIndex =this.ddlCarType.Items.IndexOf(this.ddlCarType.Items.FindByValue(this.searchDic["carType"]));
                }

                this.txtKey.Text = this.searchDic["key"];
                this.ddLastUpdateType.SelectedValue = this.searchDic["lastUpdateType"];
                if (this.searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = this.searchDic["star"];
                }
                if (this.searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = this.searchDic["end"];
                }
                // The checkbox is restored before BindData runs, because BindData adds the city
                // filter only when it is checked; the saved city goes to the hidden field when
                // checked, otherwise to the city select.
                if (this.searchDic.ContainsKey("check") && this.searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = this.searchDic["city"];
                }
                else
                {
                    this.selCity.Value = this.searchDic["city"];
                }
                BindData();
            }
        }

        /// <summary>
        /// 载入查询参数
        /// </summary>
        private void LoadSearch()
        {
            // Runs on first load and on search, so every stored filter is rebuilt from the
            // controls and the page resets to 1.
            this.searchDic["inviteStatus"] = this.ddlInviteStatus.SelectedValue;
            this.searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            this.searchDic["errorType"] = this.ddlErrorType.SelectedValue;
            this.searchDic["key"] = this.txtKey.Text;
            this.searchDic["page"] = "1";
            this.searchDic["carType"] = this.ddlCarType.SelectedValue;
            // A hidden city value of "0" is stored as a fixed default city code instead.
            this.searchDic["city"] = this.hfCity.Value == "0" ? "101001" : this.hfCity.Value;
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            this.searchDic["lastUpdateType"] = this.ddLastUpdateType.SelectedValue;
            this.searchDic["inviteUser"] = this.ddlInviteUser.SelectedValue;
            // "check" is written only when the box is ticked; since the dictionary is new each
            // request, its absence means unchecked.
            if (this.isCheckArea.Checked)
            {
                this.searchDic["check"] = "1";
            }
            // Saved before binding so that later paging requests, which arrive as fresh GET loads,
            // restore these filters.
            Session[this.pageCode] = this.searchDic;
            BindData();
        }
        #endregion

        #region 绑定数据
        public void BindData()
        {
            // The stored page is parsed with 1 as the fallback, so a non-numeric value shows the
            // first page.
            int _pageindex = StringExt.ToInt(this.searchDic["page"], 1);
            int _pagesize = GetPageSize(10);
            Dictionary<string, string> _where = new Dictionary<string, string>();

            // The key text becomes a name filter only when it is non-empty.
            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                _where.Add("name", this.searchDic["key"]);
            }
            // A value of -1, which the inserted car-type placeholder uses, means no filter; the
            // same test applies to the other list filters.
            if (StringExt.ToInt(this.searchDic["baseInfoStatus"]) > -1)
            {
                _where.Add("baseInfoStatus", this.searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(this.searchDic["carType"]) > -1)
            {
                _where.Add("carType", this.searchDic["carType"]);
            }
            // The city is sent as its name looked up from the code, and only while the area box is
            // ticked; otherwise the saved city adds no filter here.
            if (!string.IsNullOrEmpty(this.searchDic["city"]) && this.searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    var area = new CityService().GetModel(this.searchDic["city"].ToInt()).name;
                    _where.Add("city", area);
                }
               
            }

            if (StringExt.ToInt(this.searchDic["inviteStatus"]) > -1)
            {
                _where.Add("inviteStatus", this.searchDic["inviteStatus"]);
            }
            if (StringExt.ToInt(this.searchDic["errorType"]) > -1)
            {
                _where.Add("errorType", this.searchDic["errorType"]);
            }
            // The date range applies to one field chosen by lastUpdateType: 0 uses star/end, 2
            // uses invitestar/inviteend, and any other value of 0 or more, such as 1, uses
            // upstar/upend.
            if (StringExt.ToInt(this.searchDic["lastUpdateType"]) > -1)
            {
                int lastUpdateType = this.searchDic["lastUpdateType"].ToInt();
                if (lastUpdateType == 0) //已认证时间
                {
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime r = DateTime.MinValue;
                        // A date that fails to parse leaves r at DateTime.MinValue, and that value
                        // is still added.
                        DateTime.TryParse(this.searchDic["star"], out r);
                        _where.Add("star", r.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime r = DateTime.MinValue;
                        DateTime.TryParse(this.searchDic["end"], out r);
                        // One day is added so the whole end day counts: an end of day D is sent as
                        // midnight at the start of D plus one.
                        _where.Add("end", r.AddDays(1).ToString());
                    }
                }
                else if(lastUpdateType == 2)//"邀约时间"
                {
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime r = DateTime.MinValue;
                        DateTime.TryParse(this.searchDic["star"], out r);
                        _where.Add("invitestar", r.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime r = DateTime.MinValue;
                        DateTime.TryParse(this.searchDic["end"], out r);
                        _where.Add("inviteend", r.AddDays(1).ToString());
                    }
                }
                else //资料最后更新时间 
                {
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime r = DateTime.MinValue;
                        DateTime.TryParse(this.searchDic["star"], out r);
                        _where.Add("upstar", r.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime r = DateTime.MinValue;
                        DateTime.TryParse(this.searchDic["end"], out r);
                        _where.Add("upend", r.AddDays(1).ToString());
                    }
                }
               

            }
            // Invite records store the inviter's real name, which the invitation popup sets, so
            // the chosen manager id is turned into that name; a missing manager adds a null value.
            if (StringExt.ToInt(this.searchDic["inviteUser"]) > -1)
            {
                int uId = StringExt.ToInt(this.searchDic["inviteUser"]);
                var rs = ManagerService.GetModel(uId)?.real_name;
                _where.Add("inviteUser", rs);
            }


            // Newest drivers come first; only the current page's items are kept for rendering.
            Page<UserBusiness> drivers = RENVENIX.Content.Service.AppService.UserBusinessService.GetDriverListByInvite(_pageindex, _pagesize, _where, " order by createTime desc");
            this.driverList = drivers.Items;

            // Echoes the page size in use back into the page-size box.
            this.txtPageNum.Text = _pagesize.ToString();
            // The link template carries the __id__ token as the page value; a click comes back
            // here as a GET with page set, which InitSearch writes into the saved criteria.
            string url = Utils.CombUrlTxt("driverinvitationpool_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_pagesize, _pageindex, drivers.TotalItems, url, 8);
        }
        /// <summary>
        /// 绑定车型
        /// </summary>
        private void BindCarDropData()
        {
            var carTypeDcitionary = new CarTypeDictionaryService().GetList().ToList();
            // A placeholder with code -1 goes first, so the default choice reads as any car type
            // under BindData's greater-than -1 test.
            carTypeDcitionary.Insert(0, new CarTypeDictionary() {code = -1, name = "车型" });

            this.ddlCarType.DataSource = carTypeDcitionary;
            this.ddlCarType.DataTextField = "name";
            this.ddlCarType.DataValueField = "code";
            this.ddlCarType.DataBind();
        }
        #endregion

        #region 查询按钮事件
        /// <summary>
        /// Saves all criteria again from the controls and resets to page 1, then binds.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();

        }
        #endregion


        #region 删除按钮事件
        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 获取该司机最近一次邀约状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetDriverLastInviteStatus(Guid id)
        {
            string rel = string.Empty;
            var model = new DriverInviteRecordService().GetModel(id);
            if (model != null)
            {
                switch (model?.status)
                {
                    case 1:
                        rel = "成功";
                        break;
                    case 0:
                        rel = "失败";
                        break;
                    default:
                        rel = "未邀约";
                        break;
                }
            }

            return rel;
        }

        /// <summary>
        /// 获取司机最近的邀约失败原因
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetDriverLastInviteMessage(Guid id)
        {
            var mode = new DriverInviteRecordService().GetModel(id);
            return mode?.errorMessage;
        }

        /// <summary>
        /// Looks the code up as a string in the car-type dictionary; an unknown code gives null.
        /// </summary>
        protected string GetDriverCarType(int carType)
        {
            var carModel = new CarTypeDictionaryService().GetModelByCarCode(carType.ToString());

            return carModel?.name;
        }

        /// <summary>
        /// 获取司机最近的邀约人
        /// </summary>
        /// <returns></returns>
        public string GetDriverLastInviteUser(Guid id)
        {
            var model = new DriverInviteRecordService().GetModel(id);
            return model?.invateUser;
        }

        /// <summary>
        /// 获取司机最近的邀约时间
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverLastInviteTime(Guid id)
        {
            var model = new DriverInviteRecordService().GetModel(id);
            return model?.createTime.ToString();
        }
        /// <summary>
        /// Only a positive whole number is saved to the cookie; anything else is ignored. The
        /// redirect reloads the page as a fresh GET, so InitSearch restores the saved filters with
        /// the new size.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(this.pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("driverinvitationpool_list.aspx");
        }

        /// <summary>
        /// 获取页面记录数量
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
    }
}
