/*
 * Lists car cost details in pages, filtered by start date, keyword, city and car type. The filter
 * values live in searchDic, which is stored in Session under pageCode. A first visit or a search
 * reads the controls into it, and a later GET, such as following a pager link, restores it from
 * Session, pushes it back into the controls and updates only the page number. BindData turns the
 * saved values into a column-to-value dictionary for V_C_CarCostsDetailInfoService.Page and fills
 * carList for the markup, and the page size is kept in a cookie changed through txtPageNum.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service.Base.CarManageMnet;
using RENVENIX.Content.Service.Base.CarManageMent;
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class cost_list : carMainPage
    {


        /// <summary>
        /// 页面BladeCode的Key值
        /// </summary>
        public string pageCode = "cost_list";
        /// <summary>
        /// 页面查询的Key值(params参数字典集)
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// 每日变更打款信息列表
        /// </summary>
        public List<V_C_CarCostsDetailInfo> carList = new List<V_C_CarCostsDetailInfo>();


        protected void Page_Load(object sender, EventArgs e)
        {
            // The export button is hidden when the lower-cased login name contains "admin".
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                this.InitSearch();
            }
        }
        #region 查询条件

        /// <summary>
        /// 查询条件
        /// </summary>
        private void InitSearch()
        {
            // The type list is bound before the saved filter is restored, because the restore
            // below looks the saved type up by its text among these items.
            this.BindCarType();
            if (Session[pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pageIndex = DTRequest.GetString("page");

                if (!string.IsNullOrEmpty(pageIndex))
                {
                    // A page value from a pager link replaces the saved page number; without one
                    // the saved page is reused.
                    searchDic["page"] = pageIndex;
                }
                //查询条件送会页面
                this.txtStar.Text = searchDic["beginTime"];
                // FindByText returns null when no item has the saved text, and IndexOf then gives
                // -1.
                this.ddlCarType.SelectedIndex = this.ddlCarType.Items.IndexOf(this.ddlCarType.Items.FindByText(searchDic["ddlCarType"]));
                hfCity.Value = searchDic["fromCity"];
                // The checkbox is restored before BindData because BindData reads
                // isCheckArea.Checked directly rather than the saved "True"/"False" string.
                isCheckArea.Checked = searchDic.ContainsKey("isCheckArea") && searchDic["isCheckArea"] == bool.TrueString;
                this.txtKey.Text = searchDic["key"];

                this.BindData();
            }

        }

        private void LoadSearch()
        {
            //页码                
            searchDic["page"] = "1";
            searchDic["beginTime"] = this.txtStar.Text;
            searchDic["key"] = this.txtKey.Text;
            // A hidden city value of "0" is saved as 101001, so this path never stores "0" as the
            // city.
            searchDic["fromCity"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["ddlCarType"] = this.ddlCarType.SelectedItem.Text;
            searchDic["isCheckArea"] = isCheckArea.Checked.ToString();
            //将查询条件保存进session
            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion



        #region 绑定数据
        private void BindData()
        {
            //页码
            int page = StringExt.ToInt(searchDic["page"], 1);
            //每页数量
            int pageSize = GetPage(10);
            //查询条件
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // An unparseable date leaves timeBegin at DateTime.MinValue, and that value is still
            // added as the createTime filter.
            if (!string.IsNullOrEmpty(searchDic["beginTime"]))
            {
                DateTime.TryParse(searchDic["beginTime"], out DateTime timeBegin);
                dic.Add("createTime", timeBegin.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["fromCity"]) && searchDic["fromCity"] != "0")
            {
                // The city filter applies only while the area box is ticked; otherwise the saved
                // city is kept but not sent.
                if (isCheckArea.Checked)
                {
                    dic.Add("city", searchDic["fromCity"]);
                }
                
            }
            // The placeholder text inserted by BindCarType means no type filter; any other text
            // filters on typeName.
            if (!string.IsNullOrEmpty(searchDic["ddlCarType"]) && searchDic["ddlCarType"] != "请选择车型")
            {
                dic.Add("typeName", searchDic["ddlCarType"]);
            }
            // Results are ordered by C_CarInfo_createTime, newest first, and pageinfo also carries
            // TotalItems for the pager.
            Page<V_C_CarCostsDetailInfo> pageinfo = new V_C_CarCostsDetailInfoService().Page(page, pageSize, dic, "order by C_CarInfo_createTime desc");
            carList = pageinfo.Items;

            this.txtPageNum.Text = pageSize.ToString();
            string strUrlFormat = Utils.CombUrlTxt("cost_list.aspx", "page={0}", "__id__");
            // Pager links are built from the page={0} pattern back to this page, and InitSearch
            // reads that value on the next request.
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, page, pageinfo.TotalItems, strUrlFormat, 8);
        }
        #endregion

        #region 修改每页显示数量
        private int GetPage(int default_size)
        {
            // Only a positive integer in the cookie counts; a missing, non-numeric, zero or
            // negative value gives default_size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int pageSize))
                if (pageSize > 0)
                    return pageSize;
            return default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(this.txtPageNum.Text.Trim(), out int _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            // The redirect runs even when the input was rejected, and the GET that follows
            // rebuilds the list from the Session filter with the cookie size.
            Response.Redirect("cost_list.aspx");
        }
        #endregion
        /// <summary>
        /// 绑定车型
        /// </summary>
        private void BindCarType()
        {
            CarTypeService ccs = new CarTypeService();
            // GetList must return a List<C_CarType>, or the as-cast below yields null; the
            // placeholder goes in at index 0 with typeCode 0.
            IEnumerable<C_CarType> ctlist = ccs.GetList();
            (ctlist as List<C_CarType>).Insert(0, new C_CarType() { typeCode = 0, typeName = "请选择车型" });
            ddlCarType.DataSource = ctlist;
            ddlCarType.DataTextField = "typeName";
            ddlCarType.DataValueField = "id";
            ddlCarType.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
    }
}
