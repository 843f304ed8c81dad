/*
 * Pages through official event settings with no search filter, taking the page number from the
 * query string and the page size from a cookie. Checked rows can be deleted in bulk after an
 * admin-level check. GetLocation turns a stored location code into its display label.
 */
using System;
using RENVENIX.Common;
using RENVENIX.Repository;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other.official
{
    public partial class OfficialEventsSetting_list : ManagePage
    {
        public string pageCode = "OfficialEventsSetting_list";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            // Unlike the search lists, nothing is saved in Session; the page number lives only in
            // the link.
            int _page_index = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int _page_size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Page<OfficialEventsSetting> ml = new OfficialEventsSettingService().Page(_page_index,_page_size,dic,"",0);
            
            this.rptList.DataSource = ml.Items;
            this.rptList.DataBind();
            this.txtPageNum.Text = _page_size.ToString();
            string _url = Utils.CombUrlTxt("OfficialEventsSetting_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_page_size, _page_index, ml.TotalItems, _url, 8);

        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Each repeater row holds its id in hidId and its selection in chkId; only checked
            // rows are removed, each with its own log entry.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string strId = ((System.Web.UI.WebControls.HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)rptList.Items[i].FindControl("chkId");
                if (chk.Checked == true)
                {
                    new OfficialEventsSettingService().Remove(strId);
                    this.AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除广告");//记录日志
                }
            }
            // The message and redirect come even when no row was checked.
            JscriptMsg("删除数据成功！", "OfficialEventsSetting_list.aspx");
        }

        //位置：1：C端，2：司机端，4：工人端，3：全部
        public string GetLocation(object id)
        {
            string status = "";
            // Any other code gives an empty string; id must not be null because ToString is called
            // on it.
            switch (id.ToString())
            {
                case "1":
                    status = "C端";
                    break;
                case "2":
                    status = "司机端";
                    break;
                case "4":
                    status = "工人端";
                    break;
                case "3":
                    status = "C端,司机端,工人端";
                    break;
            }
            return status;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // A positive size is stored in the cookie; other input is ignored and the list simply
            // reloads.
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }

            }
            Response.Redirect("OfficialEventsSetting_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            // Missing, non-numeric, zero or negative cookie values fall back to 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _cookie_size))
            {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }
    }
}
