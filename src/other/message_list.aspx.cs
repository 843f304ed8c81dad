/*
 * Lists system messages in pages, filtered by receiving client and sending channel, and lets an
 * administrator delete checked rows. The filter values and current page live in a dictionary kept
 * in Session under the page code, so a plain reload, a page-link visit or a redirect restores the
 * last search. InitSearch either restores that dictionary or builds a new one through LoadSearch,
 * and both paths end in BindData, which queries MessageService. The page size comes from a cookie
 * written by the page-size box, which then redirects so the list is rebuilt with the new size.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using static RENVENIX.Common.DTEnums;

namespace RENVENIX.Web.admin.other
{
    public partial class message_list : ManagePage
    {
        public string pageCode = "message_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs the view check on every request, postbacks included, before any data is loaded.
            ChkAdminLevel(pageCode,ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                // Postbacks skip this; a search or delete click rebinds through its own handler or
                // a redirect.
                InitSearch();
            }
        }

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                //读取查询条件
                searchDic = Session[pageCode] as Dictionary<string, string>;

                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    // searchDic is the same object that is stored in Session, so this page number
                    // is kept for later requests too.
                    searchDic["page"] = page;
                }
                // Restoring the dropdowns keeps the visible filters in step with the stored
                // search.
                ddlGet.SelectedValue = searchDic["getType"];
                ddlSend.SelectedValue = searchDic["sendType"];
                BindData();
            }
        }

        private void LoadSearch()
        {
            // A new search always starts again at the first page, e.g. after moving to page 5,
            // changing a filter shows page 1.
            searchDic["page"] = "1";
            searchDic["getType"] = ddlGet.SelectedValue;
            searchDic["sendType"] = ddlSend.SelectedValue;
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {

            int pageIndex = StringExt.ToInt(searchDic["page"], 1);

            int pageSize = GetPageSize(10);
            var parms = new Dictionary<string, string>();
            // Only messages of type 1 are ever listed here, whatever the filters are.
            parms.Add("messageType","1");
            // A filter is added only when its value converts to more than zero, so a zero
            // selection means no filter on that column.
            if (StringExt.ToInt(searchDic["getType"]) > 0)
            {
                parms.Add("getType", searchDic["getType"]); 
            }
            if (StringExt.ToInt(searchDic["sendType"]) > 0)
            {
                parms.Add("sendType", searchDic["sendType"]);
            }
            Page<Message> dataList = new MessageService().Page(pageIndex, pageSize, parms, " order by createTime desc ");

            rptList.DataSource = dataList.Items;
            rptList.DataBind();

            txtPageNum.Text = pageSize.ToString();
            //绑定页码
            string pageUrl = Utils.CombUrlTxt("message_list.aspx", "page={0}", "__id__");
            // Page links are built from the total item count rather than the current page's rows,
            // using the page URL with its placeholder.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dataList.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 绑定类型
        /// </summary>
        /// <returns></returns>
        public string GetName(string type)
        {
            // Type 3 and any unknown or null value give the same all-clients label.
            switch (type)
            {
                case "1":
                    return "C端";
                case "2":
                    return "司机端";
                case "4":
                    return "工人端";
                case "3":
                    return "所有客户端";
                   
                default:
                    return "所有客户端";
                    
                    
            }
        }

        /// <summary>
        /// 绑定发送类型
        /// </summary>
        /// <returns></returns>
        public string SendName(string type)
        {
            // Any value other than 1 or 2, including null, falls back to the combined APP and SMS
            // label.
            switch (type)
            {
                case "1":
                    return "APP";                  
                case "2":
                    return "短信";
                    default:
                    return "APP+短信";

            }
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;

                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    // Each checked row is removed on its own and logged on its own, so deleting
                    // three rows writes three log entries.
                    new MessageService().Remove(Id);
                    //操作日志记录
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除系统消息");
                }
            }
            // Runs even when no row was checked.
            JscriptMsg("删除数据成功！", "message_list.aspx");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {

            int _pagenum;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagenum))
            {
                // Zero, negative or non-numeric input leaves the stored page size unchanged.
                if (_pagenum > 0)
                {
                    //写入cookie
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagenum.ToString(), 14400);
                }
            }
            // The redirect is a non-postback request, so the list is rebuilt from the session
            // search with the new size.
            Response.Redirect("message_list.aspx");

        }
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // With no usable positive cookie value, BindData gets the default of 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            //执行搜索
            LoadSearch();
        }
    }
}
