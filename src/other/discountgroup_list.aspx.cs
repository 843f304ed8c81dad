/*
 * Shows discount groups newest first by createTime, with paging, and deletes the rows an admin
 * checks. Page_Load checks view permission on every request but binds only on the first. BindData
 * takes the page index from the query string and the size from a cookie via GetPageSize. The
 * delete handler checks delete permission separately, removes each checked group and logs each
 * removal. The row-count box saves a positive size to the cookie and redirects, so the list
 * reloads with it.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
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
    public class discountgroup_list : ManagePage
    {
        protected HtmlForm form1;
        protected LinkButton btnDelete;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        #region 构造函数 ====================开始
        //页面栏目编号
        public string pageCode = "discountgroup_list";
        #endregion

        #region 窗口加载==========================开始
        protected void Page_Load(object sender, EventArgs e)
        {
            //检查是否登录
            ChkAdminLevel(pageCode, ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion

        #region 数据绑定==========================开始
        public void BindData()
        {
            int PageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int PageSize = this.GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // The filter dictionary is always empty, so every group is paged.
            Page<DiscountGroup> list = new DiscountGroupService().Page(PageIndex, PageSize, dic
                , "order by createTime desc");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            this.txtPageNum.Text = PageSize.ToString();
            string para = Utils.CombUrlTxt("discountgroup_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(PageSize, PageIndex, list.TotalItems, para, 8);
        }

        #endregion

        #region 删除数据================================开始
        /// <summary>
        /// Reads each repeater row's hidId hidden field and chkId checkbox; the casts expect both
        /// controls in every row. On postback the rows are those restored from the page being
        /// shown, so only groups on that page can be deleted.
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    new DiscountGroupService().Remove(id);
                    // One log entry is written per removed group, so deleting three rows writes
                    // three entries.
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除组合优惠券"); //记录日志
                }
            }
            // The success message and redirect follow even when no row was checked.
            JscriptMsg("删除数据成功！", "discountgroup_list.aspx");
        }
        #endregion

        #region 切换每页显示行数控件===============开始
        /// <summary>
        /// Only a positive parsed size such as "15" is stored; "0" or text is ignored. The redirect
        /// to the bare list URL follows either way, which brings back page 1.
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
            Response.Redirect("discountgroup_list.aspx");
        }
        #endregion

        #region 获取列表页显示行数=================开始
        /// <summary>
        /// Returns the cookie value only when it parses to a positive int; otherwise it returns the
        /// default passed in, 10 here.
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
