/*
 * An admin page that shows an enterprise record and saves edits to its name, credit code, license,
 * admin and charge contacts, and invite code. Alongside the record it lists the enterprise's
 * orders and its users. Each list has its own pager, driven by the query parameters p1 and p2.
 * Orders can be filtered by driver name, car type, city and date range, and the filtered orders
 * can be exported to Excel. Page_Load reads action and id on every request. Unless action is
 * "add", it fills the form through Show and restores the filters through InitSearch. Saving
 * reloads the record by id and copies the form values onto it.
 */
using Newtonsoft.Json;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisesetting_edit : ManagePage
    {
        /// <summary>
        /// 请求动作
        /// </summary>
        public string action = string.Empty;
        /// <summary>
        /// 当前编辑实体编号
        /// </summary>
        public string id = string.Empty;

        /// <summary>
        /// The Session key for the stored order filters.
        /// </summary>
        public string pageCode = "enterprisesetting_edit";

        /// <summary>
        /// Left empty when no record matches the id, which is the add case.
        /// </summary>
        public string EnterpriseId = string.Empty;

        /// <summary>
        /// InitSearch sets this to "load" only when no stored filters exist. BindData keeps the p1
        /// page only in that case, forces page 1 otherwise, and then clears it.
        /// </summary>
        public string operaorType = string.Empty;

        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// After the first-load part of Page_Load this is never null, because a missing record is
        /// replaced with a blank one.
        /// </summary>
        public EnterpriseSetting EnterpriseModel;

        public List<Order> OrderList = new List<Order>();

        public List<UserBusiness> UserList = new List<UserBusiness>();

        private object lockj = new object();

        /// <summary>
        /// Set by Show from the stored business license value.
        /// </summary>
        public string imgLicense;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, because GetUserOrderCount and the pager
            // links use these fields.
            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            if (!IsPostBack)
            {
                // A missing record becomes a blank instance, so the form starts empty.
                EnterpriseModel = new EnterpriseSettingService().GetModel(id.ToGuid());
                if (EnterpriseModel == null)
                {
                    EnterpriseModel = new EnterpriseSetting();
                }
                else
                {
                    EnterpriseId = EnterpriseModel.id.ToString();
                }

                // Only "add" skips Show and InitSearch, so an added enterprise starts with an
                // empty form and no order or user lists.
                switch (action)
                {
                    case "add":
                        break;
                    default:
                        Show();
                        InitSearch();
                        break;
                }
                BindCarDropData();
            }
        }
        /// <summary>
        /// 查询操作
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                operaorType = "load";
                LoadSearch();
            }
            else
            {
                //保持搜索状态
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // Keeps the order page from the pager link in the stored filters.
                var p1 = DTRequest.GetString("p1");
                if (!string.IsNullOrEmpty(p1))
                {
                    searchDic["p1"] = p1;
                }
                if (searchDic.ContainsKey("car"))
                {
                    ddlCar.SelectedIndex = this.ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                }
                if (searchDic.ContainsKey("key"))
                {
                    txtKey.Text = searchDic["key"];
                }
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                // The stored city goes into hfCity when the check flag is "1", and into selCity
                // otherwise.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else
                {
                    this.selCity.Value = searchDic["city"];
                }

                BindData();
            }
        }
        /// <summary>
        /// 显示现有信息
        /// </summary>
        public void Show()
        {
            // Copies the record into the text boxes. The order and people counts are read live
            // from their services rather than from the record.
            if (EnterpriseModel == null)
                return;
            txtName.Text = EnterpriseModel.name;
            txtCode.Text = EnterpriseModel.creditCode;
            txtPictureId.Text = EnterpriseModel.businessLicense;

            imgLicense = EnterpriseModel.businessLicense;
            txtAdminName.Text = EnterpriseModel.sysName;
            txtAdminTel.Text = EnterpriseModel.sysTel;
            txtInviteCode.Text = EnterpriseModel.invatCode;
            // The balance is shown with the currency unit 元 appended, for example a balance of 20
            // becomes "20元".
            txtAmount.Text = EnterpriseModel.balance + "元";
            txtChargeName.Text = EnterpriseModel.chargeName;
            txtChargeTel.Text = EnterpriseModel.chargeTel;
            txtOrderCount.Text = new OrderService().GetEnterpirseOrderCount(id).ToString();

            txtPeopleCount.Text = new EnterpriseCorrelationService().GeteEnterpirsePeopleCount(id.ToGuid()).ToString();



            // For an existing record the lab* labels are hidden and only the text boxes stay
            // visible.
            labName.Visible = false;
            labCode.Visible = false;
            labAdminName.Visible = false;
            labAdminTel.Visible = false;
            labInviteCode.Visible = false;
            labAmount.Visible = false;
            labOrderCount.Visible = false;
            labPeopleCount.Visible = false;
            labChargeName.Visible = false;
            labChargeTel.Visible = false;
        }

        /// <summary>
        /// 绑定数据区
        /// </summary>
        public void BindData()
        {
            // Both page numbers come straight from the query string. A missing value gets 1 as the
            // fallback.
            int pageNo = DTRequest.GetString("p1").ToInt(1);
            int pageNoUser = DTRequest.GetString("p2").ToInt(1);

            if (operaorType != "load")
            {
                pageNo = 1;
            }

            Dictionary<string, string> searchs = new Dictionary<string, string>();
            int pageSize = 10;
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                searchs.Add("drivername", searchDic["key"]);
            }

            // The car placeholder has code -1, so only a real car type code adds a filter.
            if (searchDic["car"].ToInt() > -1)
            {
                searchs.Add("carType", searchDic["car"]);
            }
            // A city is sent only when isCheckArea is ticked. The id is looked up through
            // CityService and sent as the city name, which is null if the id is unknown.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    string cityName = new CityService().GetModel(searchDic["city"].ToInt())?.name;
                    searchs.Add("city", cityName);
                }
            }
            // If TryParse fails, start stays at DateTime.MinValue and is still added as the
            // filter.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime start;
                DateTime.TryParse(searchDic["star"], out start);
                searchs.Add("star", start.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // One day is added so the whole end day is covered: a chosen day D becomes
                // midnight at the start of D+1.
                searchs.Add("end", end.AddDays(1).ToString());
            }

            // Orders of this enterprise, ten per page, newest first.
            var listOrder = new OrderService().GetListByEnterpriseUserId(pageNo, pageSize, searchs, " order by createTime desc ", id);
            OrderList = listOrder.Items;            
            // The {0} slot gets __id__ for this pager, {1} the enterprise id, {2} "1" and {3} the
            // action. So paging the orders sends p2=1 and resets the user list to its first page.
            string urlOrder = Utils.CombUrlTxt("enterprisesetting_edit.aspx", "id={1}&p1={0}&p2={2}&action={3}", "__id__", HttpUtility.UrlEncode(id), "1", HttpUtility.UrlEncode(action));
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageNo, listOrder.TotalItems, urlOrder, 8);

            // Mirrors the order pager: this template fills p2 with __id__ and sets p1 to 1.
            var listUser = new UserShipperService().GetEnterpriseUserList(pageNoUser, pageSize, id.ToGuid());
            rptList.DataSource = listUser.Items;
            rptList.DataBind();
            string urlUser = Utils.CombUrlTxt("enterprisesetting_edit.aspx", "id={1}&p2={0}&p1={2}&action={3}", "__id__", HttpUtility.UrlEncode(id), "1", HttpUtility.UrlEncode(action));
            pageUser.InnerHtml = Utils.OutPageList(pageSize, pageNoUser, listUser.TotalItems, urlUser, 8);

            operaorType = string.Empty;
        }

        #region 添加
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Only InvalidOperationException is caught here. It produces the failure message with
            // an empty redirect target.
            lock (lockj)
            {
                try
                {
                    SaveEnterpriseSetting();
                }
                catch (System.InvalidOperationException)
                {
                    JscriptMsg("保存失败！", "");
                }
            }
        }

        /// <summary>
        /// Reloads the record by the query id rather than using EnterpriseModel, which is not kept
        /// across postbacks. Fields not on the form, such as balance, keep their stored values. A
        /// new record gets createTime. followUser is the current admin's real name, or null when
        /// GetAdminInfo returns null.
        /// </summary>
        public void SaveEnterpriseSetting()
        {
            
            string id = DTRequest.GetString("id");
            var model = new EnterpriseSettingService().GetModel(id.ToGuid());
            if (model == null)
            {
                model = new EnterpriseSetting();
                model.createTime = DateTime.Now;
            }
            model.name = txtName.Text;
            model.businessLicense = txtPictureId.Text;
            model.creditCode = txtCode.Text;
            model.sysName = txtAdminName.Text;
            model.sysTel = txtAdminTel.Text;
            model.invatCode = txtInviteCode.Text;

            model.chargeName = txtChargeName.Text;
            model.chargeTel = txtChargeTel.Text;

            model.followUser = GetAdminInfo()?.real_name;

            new EnterpriseSettingService().Save(model);
            // After a save the page sends the user to the enterprise list.
            JscriptMsg("保存成功！", "enterprisesetting_list.aspx");
        }

        /// <summary>
        /// Counts one user's orders within the enterprise from the id field.
        /// </summary>
        public int GetUserOrderCount(object userId)
        {
            return new OrderService().GetEnterpirseOrderCountByUserId(id.ToString(), userId.ToString());
        }
        #endregion

        /// <summary>
        /// Uses code as the item value. The placeholder code -1 is what BindData and btnExport skip
        /// with their &gt; -1 test.
        /// </summary>
        private void BindCarDropData()
        {
            var list = new CarTypeDictionaryService().GetList().ToList();
            list.Insert(0, new CarTypeDictionary() { code = -1, name = "用车类型" });
            ddlCar.DataSource = list;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
        }
        public void LoadSearch()
        {
            // An hfCity value of "0" is replaced by the fixed city value 101001.
            searchDic["city"] = this.hfCity.Value == "0" ? "101001" : this.hfCity.Value;
            searchDic["car"] = this.ddlCar.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;

            BindData();
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {

            LoadSearch();
        }

        #region 导出客户
        /// <summary>
        /// Builds the same filters as BindData, but reads the controls directly instead of Session.
        /// The enterprise id goes into the filter dictionary and an empty string is passed as the
        /// id argument. Up to 10000 rows are fetched from page 1.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic["city"] = this.hfCity.Value == "0" ? "101001" : this.hfCity.Value;
            searchDic["car"] = this.ddlCar.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;

            Dictionary<string, string> searchs = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                searchs.Add("drivername", searchDic["key"]);
            }

            if (searchDic["car"].ToInt() > -1)
            {
                searchs.Add("carType", searchDic["car"]);
            }
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    string cityName = new CityService().GetModel(searchDic["city"].ToInt())?.name;
                    searchs.Add("city", cityName);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime start;
                DateTime.TryParse(searchDic["star"], out start);
                searchs.Add("star", start.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                searchs.Add("end", end.AddDays(1).ToString());
            }
            searchs.Add("enterprise", id);

            var listOrder = new OrderService().GetListByEnterpriseUserId(1, 10000, searchs, " order by createTime desc ","");

            // The cells below are filled by index, so column order here must match the dr[n]
            // assignments.
            DataTable dt = new DataTable();
            dt.Columns.Add("司机姓名");
            dt.Columns.Add("地区");
            dt.Columns.Add("车型");
            dt.Columns.Add("客户");
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");
            dt.Columns.Add("始发地");
            dt.Columns.Add("经停地");
            dt.Columns.Add("目的地");
            dt.Columns.Add("司机");
            dt.Columns.Add("车牌号");
            dt.Columns.Add("用车类型");
            dt.Columns.Add("状态");

            foreach (var item in listOrder.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] =item.grName;
                dr[1] = item.areaName;
                dr[2] = GetCarName(item.grType);
                dr[3] = item.yhName;
                dr[4] = item.bookTime;
                dr[5] = item.finishTime;
                dr[6] = item.startAddress;
                dr[7] = item.stopAddress;
                dr[8] = item.endAddress;
                dr[9] = item.grName;
                dr[10] = item.orderNo;
                dr[11] = GetCarName(item.grType);
                // The status text is derived from both the order status and its cancel status.
                dr[12] = GetOrderStatusName(item.status, item.cancelStatus);
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "企业订单列表");
        }

        #endregion
    }
}
