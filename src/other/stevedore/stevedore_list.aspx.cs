/*
 * Admin list page for stevedores with filters, paging and Excel export. Filter values are kept in
 * a dictionary stored in Session under pageCode, so coming back to the page restores the last
 * search. LoadSearch captures the controls into that dictionary, and BindData turns it into a
 * where dictionary for StevedoreService.GetDriverList. Page size comes from a cookie written by
 * the page-size box and defaults to 10. Export rebuilds the same filter, reruns the query to fetch
 * every match, and writes them to a DataTable for ExportExcel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.stevedore
{
    public class stevedore_list : ManagePage
    {
        #region Base
        //操作类型
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Used as the Session key for stored filters and as the cookie name for the page size.
        /// </summary>
        public string pageCode = "stevedore_list";
        //查询参数
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        //数据
        public List<Stevedore> stevedoreList = new List<Stevedore>();
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList ddlBaseInfoStatus;
        protected DropDownList ddlBondStatus;
        protected DropDownList ddlTrainStatus;
        protected DropDownList ddlPass;
        protected DropDownList ddlLock;
        protected DropDownList ddlCarType;
        protected CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected HiddenField hfCity;
        protected HiddenField hfId;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Button btnExport;
        protected TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        /// <summary>
        /// 加载页面
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Export is hidden unless the user name contains "admin" (case-sensitive).
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            // On postbacks the search, export and page-size handlers do the loading. The first
            // request restores or creates the stored search.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        #endregion

        #region 初始绑定
        /// <summary>
        /// 初始化查询条件
        /// </summary>
        void InitSearch()
        {
            // On the first visit in a session the control defaults are captured. Later visits
            // restore the stored dictionary and replace only "page" from the query string, so
            // pager links keep the filters. Most keys are read directly, while star, end and
            // isCheckArea are checked with ContainsKey first.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pageIndex = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageIndex))
                {
                    searchDic["page"] = pageIndex;
                }
                ddlLock.SelectedValue = searchDic["lock"];
                ddlPass.SelectedValue = searchDic["pass"];
                ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                ddlCarType.SelectedValue = searchDic["carType"];
                selCity.Value = searchDic["city"];
                txtKey.Text = searchDic["key"];
                isCheckArea.Checked = searchDic.ContainsKey("isCheckArea") && searchDic["isCheckArea"] == bool.TrueString;
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                BindData();
            }
        }

        void LoadSearch()
        {
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["pass"] = ddlPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            // A hidden city of "0" is replaced by a fixed default code. Any other value is stored
            // as given.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["isCheckArea"] = isCheckArea.Checked.ToString();
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindData()
        {
            // A missing or non-numeric page falls back to 1.
            int pageIndex = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> where = new Dictionary<string, string>();//条件
            if (!string.IsNullOrEmpty(searchDic["key"])) { where.Add("name", searchDic["key"]); }
            // Each drop-down whose value converts to -1 or below means "any" and adds no
            // condition. For example, lock "0" adds islock=0, while "-1" adds nothing.
            if (searchDic["lock"].ToInt() > -1) { where.Add("islock", searchDic["lock"]); }
            if (searchDic["pass"].ToInt() > -1) { where.Add("status", searchDic["pass"]); }
            if (searchDic["carType"].ToInt() > -1) { where.Add("carType", searchDic["carType"]); }
            if (searchDic["baseInfoStatus"].ToInt() > -1) { where.Add("baseInfoStatus", searchDic["baseInfoStatus"]); }
            if (searchDic["bondStatus"].ToInt() > -1) { where.Add("bondStatus", searchDic["bondStatus"]); }
            if (searchDic["trainStatus"].ToInt() > -1) { where.Add("trainStatus", searchDic["trainStatus"]); }
            Page<Stevedore> result;
            // The city filter applies only when the checkbox is ticked. It passes the city name
            // looked up by code, not the code. It reads the checkbox control, which InitSearch
            // sets from the stored value before binding.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    var city = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    where.Add("city", city);
                }
            }
            // A date that fails to parse leaves DateTime.MinValue, which is still added as a
            // condition.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["star"], out date);
                where.Add("star", date.ToString());
            }
            // The end date is moved forward one day, so an end of day D becomes midnight starting
            // D+1 and the whole chosen day is included.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["end"], out date);
                where.Add("end", date.AddDays(1).ToString());
            }
            result = new StevedoreService().GetDriverList(pageIndex, pageSize, where, " order by createTime desc");
            stevedoreList = result.Items;
            txtPageNum.Text = pageSize.ToString();
            // The pager puts the page number in place of __id__, and InitSearch copies it back
            // into searchDic["page"].
            string _url = Utils.CombUrlTxt("stevedore_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, _url, 8);
        }
        #endregion

        #region 事件
        /// <summary>
        /// 搜索
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 设置分页数量 
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // Only a positive integer is saved to the cookie. The page always redirects, which
            // reloads it with the stored search and the new size.
            int _pageSize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("stevedore_list.aspx");
        }
        /// <summary>
        /// 获取分页数量
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric or non-positive cookie value falls back to the given default.
            int _pageSize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pageSize))
            {
                if (_pageSize > 0)
                    return _pageSize;
            }
            return _default_size;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Repeats LoadSearch's capture and also overwrites the stored search, but builds the
            // export instead of binding the grid.
            searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = ddlTrainStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["pass"] = ddlPass.SelectedValue;
            searchDic["carType"] = ddlCarType.SelectedValue;
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["isCheckArea"] = isCheckArea.Checked.ToString();
            Session[pageCode] = searchDic;


            int pageIndex = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> where = new Dictionary<string, string>();//条件
            if (!string.IsNullOrEmpty(searchDic["key"])) { where.Add("name", searchDic["key"]); }
            if (searchDic["lock"].ToInt() > -1) { where.Add("islock", searchDic["lock"]); }
            if (searchDic["pass"].ToInt() > -1) { where.Add("status", searchDic["pass"]); }
            if (searchDic["carType"].ToInt() > -1) { where.Add("carType", searchDic["carType"]); }
            if (searchDic["baseInfoStatus"].ToInt() > -1) { where.Add("baseInfoStatus", searchDic["baseInfoStatus"]); }
            if (searchDic["bondStatus"].ToInt() > -1) { where.Add("bondStatus", searchDic["bondStatus"]); }
            if (searchDic["trainStatus"].ToInt() > -1) { where.Add("trainStatus", searchDic["trainStatus"]); }
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (this.isCheckArea.Checked)
                {
                    var city = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    where.Add("city", city);
                }
            }
            // Unlike BindData, no ContainsKey check is needed because star and end were just set
            // above.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["star"], out date);
                where.Add("star", date.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["end"], out date);
                where.Add("end", date.AddDays(1).ToString());
            }
            // The first query supplies TotalItems. If matches exceed one page, the query reruns
            // with page size equal to the total. For example, 37 matches with size 10 refetches
            // page 1 of size 37. Otherwise the first page already holds every row.
            Page<Stevedore> result = new StevedoreService().GetDriverList(pageIndex, pageSize, where, " order by createTime desc");
            if (result.TotalItems > pageSize)
            {
                result = new StevedoreService().GetDriverList(1, result.TotalItems, where, " order by createTime desc");
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("基础信息审核");
            dt.Columns.Add("保证金状态");
            dt.Columns.Add("培训");
            dt.Columns.Add("认证");
            dt.Columns.Add("启用状态");
            foreach (var stevedore in result.Items)
            {
                var row = dt.NewRow();
                row[0] = stevedore.name;
                row[1] = stevedore.tel;
                row[2] = stevedore.createTime;
                row[3] = stevedore.city;
                // All four status columns go through GetUserPassName, including bond status, so
                // each code is named the same way as the authentication status.
                row[4] = GetUserPassName(stevedore.baseInfoStatus);
                row[5] = GetUserPassName(stevedore.bondStatus);
                row[6] = GetUserPassName(stevedore.trainStatus);
                row[7] = GetUserPassName(stevedore.status);
                row[8] = GetUserLockName(stevedore.isLock);
                dt.Rows.Add(row);
            }
            // The DataTable is passed with a title meaning stevedore list.
            ExportExcel(dt, "搬运工列表");
        }
        #endregion
    }
}
