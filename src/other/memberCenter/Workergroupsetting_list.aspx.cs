/*
 * Lists worker VIP group settings one page at a time, newest createTime first, with page-number
 * links and a page-size box. BindData reads the page index from the query string and the page size
 * from a cookie, binds the rows to the repeater and builds the pager HTML. GetCityNameById and
 * GetCarNameById take a group id and return its distinct area names or worker type names as one
 * comma-separated string. A page-size change writes the cookie and redirects, so the next load
 * rebinds with the new size.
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

namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class Workergroupsetting_list : ManagePage
    {
        /// <summary>
        /// Key shared by the saved search in Session and the page-size cookie, keeping both
        /// specific to this page.
        /// </summary>
        public string pageCode = "Workergroupsetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on a first load; a page-size change ends in a redirect, which arrives as
            // a new request and rebinds here.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #region 初始化数据==================================
        public void BindData()
        {
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            // search stays empty here, so the Page call receives no filter entries.
            Dictionary<string, string> search = new Dictionary<string, string>();
            Session[pageCode] = searchDic; //保存查询
            Page<WorkerVIPGroupSetting> groupinfo = new WorkerVIPGroupSettingService().Page(pageIndex, pageSize, search, " ORDER BY createTime DESC ");
            rptList.DataSource = groupinfo.Items;
            rptList.DataBind();

            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("Workergroupsetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, groupinfo.TotalItems, pageUrl, 8);
        }
        public string GetCityNameById(object id)
        {
            List<WorkerVIPGroupSettingCorrelation> listCorrelation = new WorkerVIPGroupSettingCorrelationService().GetListById(id);
            // Keeps the first row per areaId so each city is named once; rows (A,t1), (A,t2),
            // (B,t1) reduce to areas A and B.
            listCorrelation = listCorrelation.GroupBy(s => s.areaId).Select(r => r.First()).ToList();
            string result = string.Empty;
            string ids = string.Empty;
            List<CurrentClass> cCurrentClass = new List<CurrentClass>();
            foreach (var item in listCorrelation)
            {
                CurrentClass current = new CurrentClass();
                current.areaId = item.areaId;
                cCurrentClass.Add(current);
            }
            new AreaService().GetAreaNamesByIds(cCurrentClass, ref ids, ref result);
            // Any trailing comma is removed, so "X,Y," becomes "X,Y".
            return result.TrimEnd(',');
        }
        public string GetCarNameById(object id)
        {
            List<WorkerVIPGroupSettingCorrelation> listCorrelation = new WorkerVIPGroupSettingCorrelationService().GetListById(id);
            // Same reduction by workerTypeId, so a worker type linked to several areas appears
            // once.
            listCorrelation = listCorrelation.GroupBy(s => s.workerTypeId).Select(r => r.First()).ToList();
            string result = string.Empty;
            string ids = string.Empty;
            List<CurrentClass> cCurrentClass = new List<CurrentClass>();
            foreach (var item in listCorrelation)
            {
                CurrentClass current = new CurrentClass();
                current.WorkerTypeId = item.workerTypeId.ToString();
                cCurrentClass.Add(current);
            }
            new WorkerTypeDictionaryService().GetWorkerTypeNameById(cCurrentClass, ref ids, ref result);
            return result.TrimEnd(',');
        }
        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric, zero or negative cookie value falls back to the default,
            // which is 10 at the call site.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }
        #endregion
        #region 保存每页显示数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only a positive whole number is stored; anything else leaves the cookie
                    // unchanged, and the redirect below runs either way.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("Workergroupsetting_list.aspx");
        }
        #endregion
    }
}
