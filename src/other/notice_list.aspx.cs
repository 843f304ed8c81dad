/*
 * Lists notices page by page with an optional title search and bulk delete. Page_Load runs
 * InitSearch only on first load. InitSearch either starts a new search through LoadSearch or
 * restores the saved searchDic from Session, and both paths end in BindData. The search buttons
 * restart at page 1, and page size is kept in a cookie that txtPageNum_TextChanged sets.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Repository;
using RENVENIX.Common.Api;
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other
{
    public class notice_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.LinkButton btnDelete;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        public string pageCode = "notice_list";
        /// <summary>
        /// Holds page and key and is stored in Session under pageCode, which also names the
        /// page-size cookie and the role code.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        public List<Noticetbl> NoticetblList = new List<Noticetbl>();//定义集合

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                InitSearch();//初始化显示

            }
        }

        /// <summary>
        /// With no saved search, a new one starts at page 1; otherwise a ?page= value replaces the
        /// saved page and clears the saved key.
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
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                    searchDic["key"] = "";
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";

            Session[pageCode] = searchDic;

            BindData();
        }


        public void BindData()
        {
            // Reads page directly, which LoadSearch always writes; ToInt is given 1 as its
            // fallback.
            int pageIndex = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();

            // The key always comes from txtKey at bind time, not from the saved value, so a blank
            // box means no title filter.
            searchDic["key"] = txtKey.Text;
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                txtKey.Text = searchDic["key"];
                dic.Add("title", searchDic["key"]);
            }

            // Newest notices come first, and the pager links carry only page={0}.
            Page<Noticetbl> data = (new NoticetblService()).Page(pageIndex, pageSize, dic, " order by createtime desc");
            txtPageNum.Text = pageSize.ToString();
            rptList.DataSource = data.Items;
            rptList.DataBind();

            string pageUrl = Utils.CombUrlTxt("notice_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, data.TotalItems, pageUrl, 8);
        }


        /// <summary>
        /// 获取客户端名称
        /// </summary>
        /// <returns></returns>
        protected string GetCategoryName(object cat)
        {
            // Client types 2 and 3 have names; every other value shows the "无" label.
            switch (cat.ToString())
            {
                case "2":
                    return "司机端";
                case "3":
                    return "工人端";
                default:
                    return "无";
            }
        }

        protected string GetTypeName(object cat)
        {
            // A null value or any code other than 1 to 3 gives the settings-module label.
            if (cat != null)
            {
                switch (cat.ToString())
                {
                    case "1":
                        return "警示栏";
                    case "2":
                        return "动态栏";
                    case "3":
                        return "英雄榜";
                }
            }
            return "设置模块";

        }

        #region 搜索=================================

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        #endregion


        #region 删除操作=================================

        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // The Delete role check on pageCode runs before any row is removed.
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // Each repeater row carries its notice id in hidId and its selection in chkId.
                // Only ticked rows are deleted, with one Delete call per row, and one admin log
                // entry is written for the whole batch.
                string id = ((System.Web.UI.WebControls.HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    (new NoticetblService()).Delete("where id=@0", id);
                }
            }

            AddAdminLog(ActionEnum.Delete.ToString(), "删除通知", null, 0);

            JscriptMsg("删除数据成功！", "notice_list.aspx");
        }




        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        #endregion
        #region txtPageNum_TextChanged 修改每页显示条数
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int num;
            if (int.TryParse(txtPageNum.Text.Trim(), out num))
            {
                if (num > 0)
                {
                    // Only positive whole numbers are stored as the page size, and the redirect
                    // then reloads the list so BindData picks up the new size.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", num.ToString(), 4 * 3600);
                }
            }
            Response.Redirect("notice_list.aspx");
        }

        /// <summary>
        /// Falls back to _default_size when the cookie is missing, non-numeric or not positive; for
        /// example, "0" gives 10 for the call in BindData.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int page;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out page))
            {
                if (page > 0)
                {
                    return page;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
