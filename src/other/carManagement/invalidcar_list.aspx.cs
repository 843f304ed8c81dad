/*
 * Lists invalid cars, keeping the search filters in session between requests. On the first GET,
 * InitSearch fills the car type list. It then either reads the filters from the form controls
 * through LoadSearch or, when the session already holds them, restores the controls from session
 * and applies any page value from the query string. BindData turns the filter dictionary into
 * query columns and fills carList for the page markup and the pager. Searching resets to page 1.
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
using RENVENIX.Content.Service.Base.CarManageMent;
using RENVENIX.Content.Model.Ext.CarManageMent;
using RENVENIX.Common.Msg.Response;
using RENVENIX.Repository;
using RENVENIX.Content.Service.Base.CarManageMnet;
using RENVENIX.Content.Model;
using System.Data.SqlClient;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class invalidcar_list : carMainPage
    {
        public string pageCode = "invalidcar_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<V_C_CarInfo> carList = new List<V_C_CarInfo>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included: the export button is hidden whenever the
            // logged-in admin's user name contains "admin" in any letter case.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // The car types must be bound before the saved ddlCarType value is looked up below, or
            // FindByValue would find nothing.
            BindCarType();
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pg = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pg))
                {
                    // A page value in the query string replaces the saved page, so pager links
                    // keep the other filters.
                    searchDic["page"] = pg;
                }
                txtStar.Text = searchDic["beginTime"];
                hfCity.Value = searchDic["fromCity"];
                txtBaoType.SelectedValue = searchDic["baoType"];
                txtKey.Text = searchDic["key"];
                isCheckArea.Checked = searchDic.ContainsKey("isCheckArea") && searchDic["isCheckArea"] == bool.TrueString;
                // If the saved value is not in the list, FindByValue returns null, IndexOf gives
                // -1 and the selection is cleared.
                ddlCarType.SelectedIndex = ddlCarType.Items.IndexOf(ddlCarType.Items.FindByValue(searchDic["ddlCarType"]));
                BindData();
            }

        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["beginTime"] = txtStar.Text;
            searchDic["key"] = txtKey.Text;
            searchDic["fromCity"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["baoType"] = txtBaoType.SelectedValue;
            searchDic["ddlCarType"] = ddlCarType.SelectedValue;
            // Saved as "True" or "False", matching the bool.TrueString check used when restoring.
            searchDic["isCheckArea"] = isCheckArea.Checked.ToString();
            Session[pageCode] = searchDic;
            BindData();
        }

        private void BindData()
        {
            int PageNumber = StringExt.ToInt(searchDic["page"], 1);
            int PageSize = GetPage(10);
            Dictionary<string, string> columns = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["beginTime"]))
            {
                DateTime ctime;
                // When the text doesn't parse, ctime stays DateTime.MinValue and that value is
                // still sent as the updateTime filter.
                DateTime.TryParse(searchDic["beginTime"], out ctime);
                columns.Add("updateTime", ctime.ToString());
            }

            // A chosen baoType other than "0" filters by status; otherwise the invalidStatus
            // column is added with an empty value instead.
            if (!string.IsNullOrEmpty(searchDic["baoType"]) && searchDic["baoType"] != "0")
            {
                columns.Add("status", searchDic["baoType"]);
            }
            else
            {
                columns.Add("invalidStatus", "");
            }

            if (!string.IsNullOrEmpty(searchDic["ddlCarType"]) && searchDic["ddlCarType"] != Guid.Empty.ToString())
            {
                columns.Add("carType", searchDic["ddlCarType"]);
            }

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                columns.Add("name", searchDic["key"]);
            }

            if (!string.IsNullOrEmpty(searchDic["fromCity"]) && searchDic["fromCity"] != "0")
            {
                // The city filter depends on the live checkbox rather than the saved dictionary;
                // on restore, InitSearch sets the checkbox from session before calling BindData.
                if (isCheckArea.Checked)
                {
                    columns.Add("city", searchDic["fromCity"]);
                }
            }

            var PageData = new V_CarInfoService().GetNoCarPage(PageNumber, PageSize, columns, "order by updateTime desc");
            carList = PageData.Items;
            txtPageNum.Text = PageSize.ToString();
            string url = Utils.CombUrlTxt("invalidcar_list.aspx", "page={0}", "__id__");//组合
            this.PageContent.InnerHtml = Utils.OutPageList(PageSize, PageNumber, PageData.TotalItems, url, 8);//输出分页
        }

        //设置分页数量
        private int GetPage(int default_size)
        {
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
                    // Only a positive size is written to the cookie; the redirect reloads the
                    // list, where InitSearch takes the saved filters from session.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", userSize.ToString(), 14400);
                }
            }
            Response.Redirect("invalidcar_list.aspx");
        }

        private void BindCarType()
        {
            // A placeholder row is inserted at index 0 with typeCode 0 and its id left unset, so
            // it comes first in the drop-down.
            var model = new CarTypeService().GetList();
            (model as List<C_CarType>).Insert(0, new C_CarType
            {
                typeCode = 0,
                typeName = "请选择车型"
            });

            ddlCarType.DataSource = model;
            ddlCarType.DataTextField = "typeName";
            ddlCarType.DataValueField = "id";
            ddlCarType.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching re-reads all filters from the controls, resets to page 1 and overwrites
            // the session copy.
            LoadSearch();
        }

    }

}
