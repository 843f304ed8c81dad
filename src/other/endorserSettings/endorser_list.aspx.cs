/*
 * Admin list of endorsers with lock-state, keyword, occupation and registration-date filters. On
 * the first GET the filters are restored from or saved to Session under pageCode, and BindData
 * binds one page of EndorserService results to the rptList repeater; after that, endorserBind
 * fills the occupation dropdown. The search and lock buttons both rebuild the filters and reset to
 * page 1. Delete removes the checked rows together with their login tokens. The export button is
 * shown only to admin accounts and repeats the filter mapping for up to 10000 rows.
 */
using MySql.Data.MySqlClient;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Content.Service.Base;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorser_list : ManagePage
    {
        public int type = 1;

        public string pageCode = "endorser_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e) {
            // The check is by substring, so any user name containing "admin" keeps the export
            // button visible.
            if(GetAdminInfo().user_name.Contains("admin") == false)
            {
               btnExport.Visible = false;
            }
            if(!IsPostBack)
            {
                InitSearch();
                endorserBind();
            }
        }

        private void InitSearch() {

            if (this.Session[this.pageCode] == null) {

                LoadSearch();
            }
            else {

                this.searchDic = Session[this.pageCode] as Dictionary<string, string>;
                // A page number from a pager link overrides only the saved page.
                string _page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    this.searchDic["page"] = _page;
                }
                this.ddlLock.SelectedValue = this.searchDic["lock"];
                this.txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("endorser"))
                {
                    // If the saved value is not among the items, FindByValue returns null and
                    // IndexOf gives -1.
                    endorserLock.SelectedIndex = endorserLock.Items.IndexOf(endorserLock.Items.FindByValue(searchDic["endorser"]));
                }
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }

                BindData();

            }
        }

        private void LoadSearch() {

            this.searchDic["lock"] = ddlLock.SelectedValue;
            this.searchDic["key"] = txtKey.Text;
            this.searchDic["endorser"] = endorserLock.SelectedValue;
            this.searchDic["page"] = "1";
            this.searchDic["star"] = txtStar.Text;
            this.searchDic["end"] = txtEnd.Text;
            // Saved before binding, so pager links and later visits reuse these filters.
            Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        #region 绑定数据==============================

        //绑定数据
        public void BindData() {

            int c_page = StringExt.ToInt(this.searchDic["page"], 1);
            int _pageSize = GetPageSize(10); //个数               

            var options = new Dictionary<string, string>();

            //搜索条件
            if(!string.IsNullOrEmpty(this.searchDic["key"]))
                 options.Add("keywords", this.searchDic["key"]);
            //启用状态
            if (StringExt.ToInt(this.searchDic["lock"]) > -1)
            {
               options.Add("islock", this.searchDic["lock"]);
            }

            //职业类型
            if (this.searchDic.ContainsKey("endorser")&& this.searchDic["endorser"] != Guid.Empty.ToString())
            {
                // The placeholder inserted by endorserBind carries Guid.Empty, so choosing it
                // sends no occupation filter.
                options.Add("isendorser", this.searchDic["endorser"]);
            }

            //注册时间
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime time1;
                // An unparseable date becomes DateTime.MinValue and is still sent.
                DateTime.TryParse(searchDic["star"], out time1);
                options.Add("star", time1.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time2;
                DateTime.TryParse(searchDic["end"], out time2);
                // The end bound is moved one day forward, so an end of day D is sent as midnight
                // at the start of D+1.
                options.Add("end", time2.AddDays(1).ToString());
            }

            Page<Endorser> model = new EndorserService().Page(c_page, _pageSize, options, " order by createTime desc");

            // The repeater rows carry the hidId and chkId controls that btnDelele_Click reads on
            // postback.
            this.rptList.DataSource = model.Items;
            this.rptList.DataBind();

            this.txtPageNum.Text = _pageSize.ToString();
            //分页
            string _url = Common.Utils.CombUrlTxt("endorser_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Common.Utils.OutPageList(_pageSize, c_page, model.TotalItems, _url, 8);
        }

        #endregion

        #region 搜索事件==============================

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        //启用/禁用
        protected void lbtnLock_Click(object sender, EventArgs e)
        {
            // Has the same effect as the search button: the filters are re-read from the form and
            // the list returns to page 1.
            LoadSearch();
        }
        #endregion

        #region 删除记录==============================

        //删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // The permission check runs before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            for (int i = 0; i < this.rptList.Items.Count; i++)
            {
                // Each repeater row holds its endorser id in hidId and its selection in chkId.
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cbk = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cbk.Checked)
                {
                    new EndorserService().Delete(Id);
                    // After the endorser is deleted, its login token for the 代言人 identity is
                    // looked up and deleted when one exists.
                    var token = AppService.LoginTokenService.GetToken(Id, (int)AppUserIdentity.代言人);
                    if(token!=null)
                    {
                        AppService.LoginTokenService.Delete(token);
                    }
                }
            }
            // One log entry is written per click, however many rows were deleted, including none.
            AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除代言人", null, 0);
            JscriptMsg("删除数据成功！", "endorser_list.aspx");
        }


        private void endorserBind() {
            List<EndorserDictionary> party = new EndorserDictionaryService().GetEndorserDictionaryList().ToList();
            // The placeholder goes first, so the dropdown starts on the "no occupation" choice.
            party.Insert(0, new EndorserDictionary
            {
                Id = System.Guid.Empty,
                value = "请选择职业"
            });
            this.endorserLock.DataSource = party;
            this.endorserLock.DataTextField = "value";
            this.endorserLock.DataValueField = "Id";
            this.endorserLock.DataBind();
        }

        #endregion

        //页码回车
        protected void txtPageNum_TextChanged(object sender, EventArgs e) {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize)) {
                // Only a positive integer is stored as the page-size cookie.
                if (_pagesize > 0) {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect makes a fresh GET, so the saved filters reload with the new size.
            Response.Redirect("endorser_list.aspx");
        }

        private int GetPageSize(int _default_size) {
            int _cookie_size;
            // A missing, non-numeric or non-positive cookie falls back to the default size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size)) {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

        /// <summary>
        /// The export uses the list's filters and the first 10000 rows.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The export also overwrites the saved Session filters with the current form values,
            // so the list reopens with them.
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["endorser"] = endorserLock.SelectedValue;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            int c_page = StringExt.ToInt(searchDic["page"], 1);
            int _pageSize = 10000; //个数
            var options = new Dictionary<string, string>();
            //搜索条件
            if (!string.IsNullOrEmpty(searchDic["key"]))
                options.Add("keywords", this.searchDic["key"]);
            if (StringExt.ToInt(searchDic["lock"]) > -1)
            {
                options.Add("islock", searchDic["lock"]);
            }
            // No ContainsKey test is needed here because "endorser" was written just above.
            if (searchDic["endorser"] != Guid.Empty.ToString())
            {
                options.Add("isendorser", searchDic["endorser"]);
            }
            DateTime time1, time2;
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                // An unparseable date becomes DateTime.MinValue and is still sent.
                DateTime.TryParse(searchDic["star"], out time1);
                options.Add("star", time1.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out time2);
                options.Add("end", time2.AddDays(1).ToString());
            }
            Page<Endorser> model = new EndorserService().Page(c_page, _pageSize, options, " order by createTime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("专属码");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("启用状态");
            foreach (var item in model.Items)
            {
                DataRow row = dt.NewRow();
                // Cells are filled by index in the order of the Columns.Add calls; the lock state
                // is written as text from GetUserLockName.
                row[0] = item.name;
                row[1] = item.tel;
                row[2] = item.uniqcode;
                row[3] = item.createTime;
                row[4] = item.city;
                row[5] = GetUserLockName(item.isLock);
                dt.Rows.Add(row);
            }
            ExportExcel(dt, "代言人列表");
        }
    }
}
