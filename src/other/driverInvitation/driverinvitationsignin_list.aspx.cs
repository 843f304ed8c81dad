/*
 * Lists drivers for invitation and sign-in work, with search, paging and per-row lookups. The
 * search values are kept in searchDic under pageCode in Session and restored on later visits.
 * BindData turns them into filters, always starting from the current admin's real name as
 * inviteUser, and calls UserBusinessService.GetDriverListBySignIn. It stores the page's drivers in
 * driverList and writes the pager. The Get* helpers take a driver id and return the latest invite
 * record's status, message, user, time and id, or the sign-in record's operator and status. Page
 * size is kept in a cookie, as on the other list pages.
 */
using Newtonsoft.Json;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.driverInvitation
{
    public partial class driverinvitationsignin_list : ManagePage
    {
        public string pageCode = "driverinvitationsignin_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Filled by BindData with the current page of drivers.
        /// </summary>
        public List<UserBusiness> driverList = new List<UserBusiness>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindCarDropData();
                this.InitSearch();
            }
            // Set on every request, postbacks included, so hidValue always carries the current
            // admin's real name.
            hidValue.Value = GetAdminInfo()?.real_name;
        }

        #region 初始化搜索

        /// <summary>
        /// 初始化搜索项
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                String page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                this.ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                this.ddlInviteStatus.SelectedValue = searchDic["inviteStatus"];
                this.ddlErrorType.SelectedValue = searchDic["errorType"];
                this.ddlInviteUser.SelectedValue = searchDic["inviteUser"];
                if (searchDic.ContainsKey("carType"))
                {
                    // FindByValue returns null for a car type no longer in the list, and IndexOf
                    // then gives -1, which clears the selection.
                    this.ddlCarType.SelectedIndex = this.ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["carType"]));
                }

                this.txtKey.Text = searchDic["key"];
                this.ddLastUpdateType.SelectedValue = searchDic["lastUpdateType"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                // When the area box was checked, the city code goes back into hfCity; otherwise it
                // goes into selCity.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else
                {
                    this.selCity.Value = searchDic["city"];
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["inviteStatus"] = ddlInviteStatus.SelectedValue;
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["errorType"] = ddlErrorType.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            // A "0" from hfCity is replaced by a fixed default city code before saving.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["lastUpdateType"] = this.ddLastUpdateType.SelectedValue;
            searchDic["inviteUser"] = this.ddlInviteUser.SelectedValue;
            // On a postback searchDic starts as a new empty dictionary, so an unchecked box leaves
            // no "check" key at all.
            if (this.isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }

            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 查询数据
        public void BindData()
        {
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Starts as the current admin's name; a chosen invite user further down replaces this
            // value.
            param.Add("inviteUser", GetAdminInfo()?.real_name);
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                param.Add("name", searchDic["key"]);
            }
            if (StringExt.ToInt(searchDic["baseInfoStatus"]) > -1)
            {
                param.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (StringExt.ToInt(searchDic["carType"]) > -1)
            {
                param.Add("carType", searchDic["carType"]);
            }
            // The city filter is used only while the area box is checked, and the stored code is
            // turned into a city name through CityService.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    var strCity = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    param.Add("city", strCity);
                }

            }
            if (StringExt.ToInt(searchDic["inviteStatus"]) > -1)
            {
                param.Add("inviteStatus", searchDic["inviteStatus"]);
            }
            if (StringExt.ToInt(searchDic["errorType"]) > -1)
            {
                param.Add("errorType", searchDic["errorType"]);
            }
            // lastUpdateType selects which date pair is filtered: 0 uses star/end, 2 uses
            // invitestar/inviteend, and any other value above -1 uses upstar/upend.
            if (StringExt.ToInt(searchDic["lastUpdateType"]) > -1)
            {
                int type = StringExt.ToInt(searchDic["lastUpdateType"]);
                if (type == 0)//所有
                {
                    if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
                    {
                        DateTime dtStar;
                        // An unparsable date leaves DateTime.MinValue in dtStar, and that value is
                        // still added.
                        DateTime.TryParse(searchDic["star"], out dtStar);
                        param.Add("star", dtStar.ToString());
                    }
                    if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
                    {
                        DateTime dt;
                        DateTime.TryParse(searchDic["end"], out dt);
                        // One day is added so that the whole end day is included; day D becomes
                        // midnight of day D+1.
                        param.Add("end", dt.AddDays(1).ToString());
                    }
                }
                else if (type == 2)//司机邀约
                {
                    if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
                    {
                        DateTime dtStar;
                        DateTime.TryParse(searchDic["star"], out dtStar);
                        param.Add("invitestar", dtStar.ToString());
                    }
                    if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
                    {
                        DateTime dt;
                        DateTime.TryParse(searchDic["end"], out dt);
                        param.Add("inviteend", dt.AddDays(1).ToString());
                    }
                }
                else//司机修改
                {
                    if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
                    {
                        DateTime dtStar;
                        DateTime.TryParse(searchDic["star"], out dtStar);
                        param.Add("upstar", dtStar.ToString());
                    }
                    if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
                    {
                        DateTime dt;
                        DateTime.TryParse(searchDic["end"], out dt);
                        param.Add("upend", dt.AddDays(1).ToString());
                    }
                }
            }
            // A selected manager id is looked up with ManagerService, and that manager's real name
            // replaces the default inviteUser; a missing manager gives null.
            if (StringExt.ToInt(searchDic["inviteUser"]) > -1)
            {
                int managerId = StringExt.ToInt(searchDic["inviteUser"]);
                string managerName = ManagerService.GetModel(managerId)?.real_name;
                param["inviteUser"] = managerName;
            }
            // Results are ordered by createTime, newest first.
            Page<UserBusiness> list = AppService.UserBusinessService.GetDriverListBySignIn(pageIndex, pageSize, param, " order by createTime desc");
            this.driverList = list.Items;
            this.txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("driverinvitationsignin_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, list.TotalItems, pageUrl, 8);
        }
        #endregion

        #region 绑定车型数据
        private void BindCarDropData()
        {
            var carList = new CarTypeDictionaryService().GetList().ToList();
            // The "-1" placeholder at index 0 matches the "> -1" test in BindData, so choosing
            // "车型" applies no car-type filter.
            carList.Insert(0, new CarTypeDictionary { code = -1, name = "车型" });
            this.ddlCarType.DataSource = carList;
            this.ddlCarType.DataTextField = "name";
            this.ddlCarType.DataValueField = "code";
            this.ddlCarType.DataBind();
        }
        #endregion
        #region 事件
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        protected void btnDelele_Click(Object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 获取当前司机最后一次邀约状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetDriverLastInviteStatus(Guid id)
        {
            string reuslt = string.Empty;
            DriverInviteRecord drivreInviteRecord = new DriverInviteRecordService().GetModel(id);
            if (drivreInviteRecord != null)
            {
                // Status 1 maps to "成功", 0 to "失败" and anything else to "未邀约"; when no record
                // exists the result is an empty string.
                switch (drivreInviteRecord?.status)
                {
                    case 1:
                        reuslt = "成功";
                        break;
                    case 0:
                        reuslt = "失败";
                        break;
                    default:
                        reuslt = "未邀约";
                        break;
                }
            }
            return reuslt;
        }

        /// <summary>
        /// 获取当前司机最后一次邀约信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetDriverLastInviteMessage(Guid id)
        {
            DriverInviteRecord drivreInviteRecord = new DriverInviteRecordService().GetModel(id);
            // Returns null when the driver has no invite record.
            return drivreInviteRecord?.errorMessage;
        }

        /// <summary>
        /// 获取司机的车型
        /// </summary>
        /// <param name="carType"></param>
        /// <returns></returns>
        protected string GetDriverCarType(int carType)
        {
            // The integer car type is looked up as a string code; null is returned when no entry
            // matches.
            CarTypeDictionary carTypeDictionary = new CarTypeDictionaryService().GetModelByCarCode(carType.ToString());
            return carTypeDictionary?.name;
        }

        /// <summary>
        /// 获取司机最近一次邀约人
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverLastInviteUser(Guid id)
        {
            DriverInviteRecord drivreInviteRecord = new DriverInviteRecordService().GetModel(id);
            return drivreInviteRecord?.invateUser;
        }

        /// <summary>
        /// 获取司机最近一次邀约时间
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverLastInviteTime(Guid id)
        {
            DriverInviteRecord drivreInviteRecord = new DriverInviteRecordService().GetModel(id);
            // Null when no record exists; otherwise createTime is formatted with the default
            // culture.
            return drivreInviteRecord != null ? drivreInviteRecord.createTime.ToString() : null;
        }

        #region Api返回数据操作人和签到状态
        /// <summary>
        /// 获取最后签到操作人
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverLastSignInOpeartor(Guid id)
        {
            DriverSignInRecord driverSignInRecord = new DriverSignInRecordService().GetModel(id);

            // Null when the driver has no sign-in record.
            return driverSignInRecord?.signInUser;
        }

        /// <summary>
        /// 获取邀约记录标识
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Guid GetDriverInviteId(Guid id)
        {
            DriverInviteRecord drivreInviteRecord = new DriverInviteRecordService().GetModel(id);

            return drivreInviteRecord.id;
        }

        /// <summary>
        /// 获取司机签到状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetDrvierSignInStatus(Guid id)
        {
            DriverSignInRecord driverSignInRecord = new DriverSignInRecordService().GetModel(id);

            // A missing record makes the lifted comparison false, so the result is true; status
            // above 0 gives false, and 0 or below gives true.
            return driverSignInRecord?.status > 0 ? false : true;
        }
        #endregion

        #region 更改分页大小

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize;
            // Only a positive whole number is saved to the cookie; the redirect then reloads the
            // list with the stored search.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("driverinvitationsignin_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // Falls back to the passed default, 10 in BindData, when the cookie is missing,
            // unreadable or not positive.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
