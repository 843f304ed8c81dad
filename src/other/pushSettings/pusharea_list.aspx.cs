/*
 * Lists car-type push area settings with one row per area, optionally filtered by an area id typed
 * into the key box, and deletes all settings of the checked areas. The current page comes straight
 * from the query string and the page size from a cookie, while the key is read from the text box
 * on each bind. Rows that share an areaId are collapsed to the first one on the fetched page, and
 * the pager is sized from that collapsed count.
 */
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pusharea_list : ManagePage
    {
        public string pageCode = "pusharea_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The view permission check runs on every request, postbacks included.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString()); //检查权限

            if (!IsPostBack)
            {
                BindData();
            }
        }
        #region 数据绑定========================
        public void BindData()
        {
            //当前页
            int page = DTRequest.GetString("page").ToInt(1);
            //每页数量
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // The dictionary is put in Session before it is filled; because the same instance is
            // stored, the key written next is visible there too.
            Session[pageCode] = searchDic;
            searchDic["key"] = txtKey.Text;
            //搜索关键字
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                txtKey.Text = searchDic["key"];
                // The typed key is matched as an areaId.
                dic.Add("areaId", searchDic["key"]);
            }

            Page<CarPushAreaSetting> list = new CarPushAreaSettingService().Page(page, pageSize, dic);
            // A row survives only if it is the first index with its areaId. For areaIds A, A, B at
            // indexes 0, 1, 2, FindIndex gives 0 for both A rows, so index 1 is dropped and A, B
            // remain. Duplicates are removed only within the fetched page.
            List<CarPushAreaSetting> result = list.Items.Where((x, i) => list.Items.FindIndex(z => z.areaId == x.areaId) == i).ToList();
            rptList.DataSource = result;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();

            string pageUrl = Utils.CombUrlTxt("pusharea_list.aspx", "page={0}", "__id__");
            // The pager total is this page's deduplicated count, not the service total; with 10
            // rows per page and 3 distinct areas on page 1, the pager sees 3 items.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.Count, pageUrl, 8);
        }
        #endregion
        /// <summary>
        /// Status "1" reads as enabled, and every other value, including 0, reads as disabled.
        /// </summary>
        public string GetAreaStatusName(object type)
        {
            switch (type.ToString())
            {
                case "1":
                    return "启用";
                default:
                    return "禁用";
            }
        }
        #region 设置事件
        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString()); //检查权限
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cbxSel = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cbxSel.Checked)
                {
                    // Each checked row's hidden id is used as an areaId, every setting under that
                    // area is removed, and one admin log entry is written per area.
                    new CarPushAreaSettingService().RemoveByAreaId(id);
                    AddAdminLog(Common.DTEnums.ActionEnum.Delete.ToString(), "删除车型推送地区");
                }
            }
            // The success prompt appears even when no row was checked.
            JscriptMsg("删除数据成功！", "pusharea_list.aspx");
        }
        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Reruns BindData, which reads the key from the text box, while the page stays
            // whatever the query string holds.
            BindData();
        }
        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int totalCount;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out totalCount))
            {
                if (totalCount > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", totalCount.ToString(), 14400);
                }
            }
            // The redirect reloads the list as a GET, so BindData reads the new size from the
            // cookie.
            Response.Redirect("pusharea_list.aspx");
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获得每页数量
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A cookie value that is absent, non-numeric, zero or negative falls back to the
            // default, which is 10 at the call site.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
