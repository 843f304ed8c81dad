/*
 * Lists driver validation history records newest first by insertTime, filtered by a date range and
 * a status, with paging. Search values are kept in a dictionary in Session under pageCode.
 * InitSearch either restores them into the controls or has LoadSearch build them from the
 * controls, and both call BindData. GetDriveName and GetDriveCity look up a record's user to show
 * a name and city, and GetClassName turns the status into a label.
 */
using RENVENIX.Common;
using RENVENIX.Common.Member;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class drivervalidaterecord_list : ManagePage
    {
        protected HtmlForm form1;
        protected DropDownList ddIsBlock;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        #region 构造函数 ==========开始
        public string pageCode = "drivervalidaterecord_list";
        /// <summary>
        /// Holds page, star, end and status. page and status are read without a key check, while
        /// star and end are checked first.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        #endregion

        #region 窗口加载===========开始
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        #endregion

        #region 搜索条件===========开始
        private void InitSearch()
        {
            if (this.Session[pageCode] == null)
                LoadSearch();
            else
            {
                // A page query value replaces the saved page; the saved status must be one of
                // ddIsBlock's values to set it back.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                    searchDic["page"] = page;
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                this.ddIsBlock.SelectedValue = searchDic["status"];
                BindData();
            }
        }
        #endregion

        #region 重绑数据===========开始
        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["status"] = this.ddIsBlock.SelectedValue;
            // The same dictionary object is stored in Session, so later changes to searchDic in
            // this request also change the saved search.
            this.Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 帮助方法
        /// <summary>
        /// Each call creates a service and looks the user up again, so every row costs one lookup
        /// per helper. When GetById returns null, the ?. operator makes the result null instead of
        /// throwing.
        /// </summary>
        public string GetDriveName(object userid)
        {
            return new UserBusinessService().GetById(userid != null ? userid.ToString() : null)?.name;
        }
        public string GetDriveCity(object userid)
        {
            return new UserBusinessService().GetById(userid != null ? userid.ToString() : null)?.city;
        }
        /// <summary>
        /// Compares the status as text: "2" and "3" have their own labels, and "0" and any other
        /// value share the pending label. status must not be null.
        /// </summary>
        public string GetClassName(object status)
        {
            switch (status.ToString())
            {
                case "2":
                    return "验证通过";
                case "3":
                    return "验证不通过";
                case "0":
                    return "待验证";
                default:
                    return "待验证";
            }
        }
        #endregion
        #region 数据绑定===========开始
        public void BindData()
        {
            int PageIndex = StringExt.ToInt(searchDic["page"], 1);
            string pageSize = DTRequest.GetString("pageSize");
            int PageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Dates are reparsed and sent as DateTime text. If parsing fails, TryParse leaves
            // DateTime.MinValue in the variable, and that is what is sent.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                dic.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // One day is added to the end date, so the bound sent is midnight after the chosen
                // day rather than its start.
                dic.Add("end", end.AddDays(1).ToString());
            }
            // A status of 0 or higher is sent as a filter, so pending records can be selected on
            // their own; only a negative value adds no status filter.
            if (StringExt.ToInt(searchDic["status"]) > -1)
                dic.Add("status", searchDic["status"]);
            Page<DriverValidateHistoryRecord> list = new DriverValidateHistoryRecordService()
                .GetAllDriverValidateHistoryList(PageIndex, PageSize, dic, " order by insertTime desc");

            rptList.DataSource = list.Items;
            rptList.DataBind();
            this.txtPageNum.Text = PageSize.ToString();
            string para = Utils.CombUrlTxt("drivervalidaterecord_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(PageSize, PageIndex, list.TotalItems, para, 8);
        }
        #endregion
        #region 搜索数据=========开始
        /// <summary>
        /// Rebuilds the search from the controls and returns to page 1.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        #endregion
        #region 切换每页显示行数控件=====开始
        /// <summary>
        /// Only a positive parsed size is saved to the cookie. The redirect always follows, and the
        /// page then comes from the session dictionary.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("drivervalidaterecord_list.aspx");
        }
        #endregion
        #region 获取列表页显示行数=======开始
        /// <summary>
        /// Returns the cookie value when it parses to a positive int, else the default 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            object obj = Utils.GetCookie(pageCode, "RENVENIXPage");
            if (int.TryParse(obj != null ? obj.ToString() : null, out _pagesize))
            {
                if (_pagesize > 0)
                    _default_size = _pagesize;
            }
            return _default_size;
        }
        #endregion
    }
}
