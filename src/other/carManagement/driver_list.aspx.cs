/*
 * Lists car and driver records in pages, filtered by entry date, car type, two cities, commercial
 * insurance date and a keyword, and exports matching rows to a spreadsheet. The filters are saved
 * as searchDic in Session under pageCode. A search reads the controls, a later GET restores them
 * and takes a new page number from the query, and BindData maps them to column filters for
 * V_CarInfoService.Page. The export handler builds its own filter from the raw select values and
 * text boxes, asks for up to 10000 rows and writes one table row per record, resolving type, brand
 * and city names through the carMainPage helpers.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Common.Msg.Response;
using RENVENIX.Repository;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext.CarManageMent;
using RENVENIX.Content.Service.Base.CarManageMnet;
using System.Data.SqlClient;
using RENVENIX.Content.Service.Base.CarManageMent;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class driver_list : carMainPage
    {
        public string pageCode = "cardriver_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<V_C_CarInfo> carList = new List<V_C_CarInfo>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Export stays visible only when the login name contains "admin", and the comparison
            // is case-sensitive.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                // The type list is bound before the restore so that FindByValue can find the saved
                // type among the items.
                BindddlCarType();
                InitSerach();
            }

        }

        private void InitSerach()
        {
            if (Session[pageCode] == null)
            {
                LoadSerach();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pg = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pg))
                {
                    searchDic["page"] = pg;
                }
                txtStar.Text = searchDic["createTime"];
                // The type is matched by value, which is the text of the item's id, rather than by
                // displayed text.
                ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["ddlCarType"]));
                hfCity_2.Value = searchDic["bedCity"];
                hfCity.Value = searchDic["fromCity"];
                isCheckBedArea.Checked = searchDic.ContainsKey("isCheckBedArea") && searchDic["isCheckBedArea"] == bool.TrueString;
                // Both area boxes are restored before BindData, which reads the controls' Checked
                // state to decide the city filters.
                isCheckArea.Checked = searchDic.ContainsKey("isCheckArea") && searchDic["isCheckArea"] == bool.TrueString;
                txtKey.Text = searchDic["carNoOrTelOrName"];

                txtShangyeTime.Text = searchDic["ShangyeXian"];
                BindData();
            }
        }

        private void LoadSerach()
        {
            searchDic["page"] = "1";
            searchDic["createTime"] = txtStar.Text;
            searchDic["ddlCarType"] = ddlCarType.SelectedValue;
            // A hidden-field value of "0" for either city is saved as 101001 instead.
            searchDic["bedCity"] = hfCity_2.Value == "0" ? "101001" : hfCity_2.Value;
            searchDic["fromCity"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["isCheckBedArea"] = isCheckBedArea.Checked.ToString();
            searchDic["isCheckArea"] = isCheckArea.Checked.ToString();
            // Only the keyword is trimmed; the two date texts are saved as typed and parsed later
            // in BindData.
            searchDic["carNoOrTelOrName"] = txtKey.Text.Trim();

            searchDic["ShangyeXian"] = txtShangyeTime.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        private void BindData()
        {
            int PageNumber = StringExt.ToInt(searchDic["page"], 1);
            int PageSize = GetPage(10);


            Dictionary<string, string> columns = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["carNoOrTelOrName"]))
            {
                columns.Add("name", searchDic["carNoOrTelOrName"]);

            }

            if (!string.IsNullOrEmpty(searchDic["createTime"]))
            {
                DateTime ctime;
                // An unparseable date leaves ctime at DateTime.MinValue, and that value is still
                // sent as the filter.
                DateTime.TryParse(searchDic["createTime"], out ctime);
                columns.Add("createTime", ctime.ToString());
            }

            // Guid.Empty is the value of the 车型名称 placeholder, so choosing it sends no type
            // filter.
            if (!string.IsNullOrEmpty(searchDic["ddlCarType"]) && searchDic["ddlCarType"] != Guid.Empty.ToString())
            {
                columns.Add("carType", searchDic["ddlCarType"]);
            }

            if (!string.IsNullOrEmpty(searchDic["bedCity"]) && searchDic["bedCity"] != "0")
            {
                var SBedCity = new CityService().GetModel(StringExt.ToInt(searchDic["bedCity"]));
                // Each city filter is used only while its own area box is ticked, with the saved
                // bed city going to originCity and the current city to city.
                if (isCheckBedArea.Checked)
                {
                    columns.Add("originCity", searchDic["bedCity"]);
                }
            }
            if (!string.IsNullOrEmpty(searchDic["fromCity"]) && searchDic["fromCity"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    columns.Add("city", searchDic["fromCity"]);
                }
            }

            if (!string.IsNullOrEmpty(searchDic["ShangyeXian"]))
            {
                DateTime ctime;

                DateTime.TryParse(searchDic["ShangyeXian"], out ctime);

                columns.Add("carShangYeXianDate", ctime.ToString());
            }

            // Results are ordered by createTime, newest first, and the pager links lead back here
            // with a page value that InitSerach reads.
            var pages = new V_CarInfoService().Page(PageNumber, PageSize, columns, " order by createTime desc ");
            carList = pages.Items;
            txtPageNum.Text = PageSize.ToString();
            string url = Utils.CombUrlTxt("driver_list.aspx", "page={0}", "__id__");//组合
            this.PageContent.InnerHtml = Utils.OutPageList(PageSize, PageNumber, pages.TotalItems, url, 8);//输出分页
        }

        //设置分页数量
        private int GetPage(int default_size)
        {
            // A positive integer cookie value wins; anything else falls back to default_size,
            // which BindData passes as 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _size))
            {
                if (_size > 0)
                {
                    return _size;
                }
            }
            return default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int userSize;
            if (int.TryParse(txtPageNum.Text.Trim(), out userSize))
            {
                if (userSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", userSize.ToString(), 14400);
                }
            }
            // The redirect happens even for rejected input, and the GET that follows rebuilds the
            // list from the Session filter.
            Response.Redirect("driver_list.aspx");
        }

        //导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // InitSerach does not run on a postback, so searchDic here is the empty dictionary
            // created with the page, and these keys leave the Session filter unchanged.
            searchDic["createTime"] = txtStar.Text.Trim();
            searchDic["ddlCarType"] = ddlCarType.SelectedValue;
            // The export reads the visible city selects rather than the hidden fields, does not
            // consult the area boxes or the keyword, and passes the date texts unparsed.
            searchDic["city"] = selCity_2.Value;
            searchDic["from"] = selCity.Value;
            searchDic["shangyexian"] = txtShangyeTime.Text;
            // Export always fetches page 1 of up to 10000 rows, whatever the on-screen page size.
            searchDic["page"] = "1";


            int PageNumber = StringExt.ToInt(searchDic["page"], 1);
            int PageSize = 10000;

            Dictionary<string, string> columns = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["createTime"]))
            {
                columns.Add("createTime", searchDic["createTime"]);
            }
            // The placeholder's Guid.Empty value again means no type filter.
            if (searchDic["ddlCarType"] != Guid.Empty.ToString())
            {
                columns.Add("carType", searchDic["ddlCarType"]);
            }
            if (!string.IsNullOrEmpty(searchDic["city"]))
            {
                columns.Add("originCity", searchDic["city"]);
            }
            if (!string.IsNullOrEmpty(searchDic["from"]))
            {
                columns.Add("city", searchDic["from"]);
            }
            if (!string.IsNullOrEmpty(searchDic["shangyexian"]))
            {
                columns.Add("carShangYeXianDate", searchDic["shangyexian"]);
            }

            var pages = new V_CarInfoService().Page(PageNumber, PageSize, columns, " order by createtime desc ");

            DataTable dt = new DataTable();
            dt.Columns.Add("司机姓名");
            dt.Columns.Add("手机号");
            dt.Columns.Add("车型");
            dt.Columns.Add("籍贯");
            dt.Columns.Add("车牌号");
            dt.Columns.Add("品牌型号");
            dt.Columns.Add("发动机号");
            dt.Columns.Add("车辆识别代码");
            dt.Columns.Add("车辆上牌日期");
            dt.Columns.Add("强险到期日");
            dt.Columns.Add("商险到期日");
            dt.Columns.Add("车评日期");
            dt.Columns.Add("录入日期");
            dt.Columns.Add("所在城市");

            // Each record becomes one row, with type, brand and current city costing one service
            // lookup each, so 10000 rows mean up to 30000 lookups; originCity is written as
            // stored.
            for (int i = 0; i < pages.Items.Count; i++)
            {
                DataRow row = dt.NewRow();
                row[0] = pages.Items[i].driverName;
                row[1] = pages.Items[i].tel;
                row[2] = GetcCarType(pages.Items[i].carType);
                row[3] = pages.Items[i].originCity;
                row[4] = pages.Items[i].plateNo;
                row[5] = GetCarBrand(pages.Items[i].carBrand);
                row[6] = pages.Items[i].carEngineNo;
                row[7] = pages.Items[i].carUniqCode;
                row[8] = pages.Items[i].carPlateRegisterDate;
                row[9] = pages.Items[i].carQiangZhiXianDate;
                row[10] = pages.Items[i].carShangYeXianDate;
                row[11] = pages.Items[i].carDengPingDate;
                row[12] = pages.Items[i].createTime;
                row[13] = GetCityNameById(pages.Items[i].city);
                dt.Rows.Add(row);
            }
            // The filled table goes to ExportExcel together with the title 车辆列表.
            ExportExcel(dt, "车辆列表");
        }

        private void BindddlCarType()
        {
            // GetList must return a List<C_CarType> for the as-cast and Insert to work, and the
            // placeholder goes in at index 0 with id Guid.Empty.
            var model = new CarTypeService().GetList();
            (model as List<C_CarType>).Insert(0, new C_CarType
            {
                typeName = "车型名称",
                id = Guid.Empty,
                typeCode = 0
            });

            ddlCarType.DataSource = model;
            ddlCarType.DataTextField = "typeName";
            ddlCarType.DataValueField = "id";
            ddlCarType.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSerach();
        }

    }

}
