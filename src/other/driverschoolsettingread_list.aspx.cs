/*
 * Admin list page for DriverSchoolSettingRead records, filtered by keyword, date range and a
 * gettype drop-down. Page_Load checks View permission, and on first load InitSearch either builds
 * the criteria from the form controls through LoadSearch or restores them from Session under
 * pageCode; both routes end in BindData. BindData turns searchDic into a filter dictionary, binds
 * one page sorted by createtime descending and writes the pager HTML. The search button rebuilds
 * and re-stores the criteria, the page-size box saves a cookie that GetPageSize reads back, and
 * the delete button removes ticked rows. GetWorkerName, GetStudy and GetBuyVipInfo return display
 * text for single rows.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class driverschoolsettingread_list : ManagePage
    {
        /// <summary>
        /// pageCode is the permission code passed to ChkAdminLevel and also the key for both the
        /// Session criteria and the page-size cookie.
        /// </summary>
        public string pageCode = "driverschoolsettingread_list";
        /// <summary>
        /// A new empty dictionary on every request, so only InitSearch or LoadSearch give it keys,
        /// and BindData depends on one of them having run first.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Set by BindData from GongfuRecordService using the same filter as the list, and public,
        /// so the page's markup can reach it.
        /// </summary>
        public decimal totalSumAmount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            // Criteria are restored only on first load. On postbacks the button handlers rebuild
            // them from the controls.
            if (!IsPostBack)
            {
                InitSearch();
                 
                // The ?. yields null instead of throwing when GetAdminInfo returns no admin.
                hidValue.Value = GetAdminInfo()?.user_name;
            }
        }
        #region 初始化信息=================================
        private void InitSearch()
        {
            // No saved criteria, as on a first visit: take the defaults from the controls, save
            // them to Session and bind.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Saved criteria exist, for example after following a pager link. They are copied
                // back into the controls, and a non-empty page query value replaces the stored
                // page number.
                searchDic = (Session[pageCode] as Dictionary<string, string>);

                string p = DTRequest.GetString("page");
                // keywords and gettype are read without ContainsKey. LoadSearch always stores
                // both, so a Session entry it made has them.
                this.txtKey.Text = searchDic["keywords"];
                if (!string.IsNullOrEmpty(p))
                {
                    searchDic["page"] = p;
                }
                this.ddlGetType.SelectedValue = searchDic["gettype"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic .ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                BindData();
            }
         
        }
        #endregion
        //加载数据
        public void BindData()
        {
            // The page comes from searchDic, with 1 given to ToInt as the fallback.
            int page = searchDic["page"].ToInt(1);
            // Page size comes from the cookie set by txtPageNum_TextChanged. It falls back to 20
            // when the cookie is missing, not a number, or not above zero.
            int size = GetPageSize(20); //每页数量
            // p1 collects only the filters actually set. Each key reaches the service only when
            // its value passes the checks below.
            Dictionary<string, string> p1 = new Dictionary<string, string>();
            if (searchDic.ContainsKey("keywords"))
            {
                if (!string.IsNullOrEmpty(searchDic["keywords"]))
                {
                    p1.Add("keywords", searchDic["keywords"]);
                }
            }
            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime time1;
                DateTime.TryParse(searchDic["star"], out time1); 
                p1.Add("star", time1.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time1;
                DateTime.TryParse(searchDic["end"], out time1); 
                                  
                // One day is added, so the bound passed on is the midnight after the chosen day.
                // An end of the 5th becomes the 6th at 00:00, so the whole 5th lies before it.
                p1.Add("end", time1.AddDays(1).ToString());

            }
            // A gettype of -1 or below means no type filter. For example, "-1" is left out and "0"
            // is sent.
            if (searchDic["gettype"].ToInt() > -1)
            {
                p1.Add("gettype", searchDic["gettype"]);
            }

            // The total covers the whole filtered set, not just the rows on the shown page.
            totalSumAmount = new GongfuRecordService().GetTotalAmountAsSo(p1);//获取总计

            // Only the requested page is fetched. TotalItems on the result is the full match count
            // and drives the pager below.
            Repository.Page<DriverSchoolSettingRead> model = new DriverSchoolSettingReadService().Page(page, size, p1, " order by createtime desc ");
            rptList.DataSource = model.Items;
            rptList.DataBind();
            // Shows the page size in effect in the box whose change event saves it.
            txtPageNum.Text = size.ToString();
            //绑定页码
            string u = Utils.CombUrlTxt("driverschoolsettingread_list.aspx", "page={0}", "__id__");
            // The URL template carries the __id__ placeholder for the page number, so each pager
            // link reloads this page with ?page=N, which InitSearch reads.
            PageContent.InnerHtml = Utils.OutPageList(size, page, model.TotalItems, u, 8);
          
        }

        #region 行事件==========================
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // Delete permission is checked before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Walks every repeater row. Each row whose chkId box is ticked is removed by the id in
            // its hidId field, with one admin log entry per removed row.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox ch = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (ch.Checked == true)
                {
                  
                    new DriverSchoolSettingReadService().Remove(Id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除广告");
                }
            }
            // The message and redirect run after the loop even when no row was ticked.
            JscriptMsg("删除数据成功！", "gongfu_list.aspx");
        }
        #endregion
        //修改分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is saved. Anything else leaves the cookie as it was, and the
            // redirect happens either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // Redirecting makes a fresh GET, so Page_Load reruns InitSearch and BindData picks up
            // the new size from the cookie.
            Response.Redirect("driverschoolsettingread_list.aspx");
        }

        /// <summary>
        /// 根据用户设置获取分页数量
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Reads the per-page cookie under pageCode. A stored "50" gives 50, while "0", "abc"
            // or no cookie give the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }


        //查询
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // On a postback searchDic starts empty, so LoadSearch rebuilds it from the controls.
            LoadSearch();
        }
        private void LoadSearch()
        {
            searchDic["gettype"] = ddlGetType.SelectedValue;
            // A new search always starts again at page 1.
            searchDic["page"] = "1";
            searchDic["keywords"] = txtKey.Text.Trim();
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // Storing the dictionary under pageCode lets later GET requests, such as pager links,
            // restore the same criteria.
            Session[pageCode] = searchDic;

            BindData();
        }
        /// <summary>
        /// Returns the worker's name, or an empty string when no worker matches. userId must be
        /// non-null because ToString is called on it.
        /// </summary>
        public string GetWorkerName(object userId)
        {
            string name = string.Empty;
            UserWorker entity = new UserWorkerService().GetById(userId.ToString());
            if (entity != null)
                name = entity.name;
            return name;
        }
        /// <summary>
        /// Returns the DriverSchoolSetting title for the id, or an empty string when none is found.
        /// </summary>
        public string GetStudy(Guid userId)
        {
            string name = string.Empty;
            var entity = new DriverSchoolSettingService().GetModel(userId);
            return entity != null ? entity.title : name;
        }

        /// <summary>
        /// Builds a purchase summary from the user's top VIP record. Type "2" uses the user VIP
        /// services, type "3" uses the worker VIP services, and any other type gives an empty
        /// string.
        /// </summary>
        public string GetBuyVipInfo(object userid, object type)
        {
            string html = string.Empty;
            string usertype = type.ToString();
            string title = "";
            if (usertype == "2")//经纪人B
            {
                var upc = new UserVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());
                if (upc != null)
                {
                    // If the group setting is missing, the title stays empty but the sentence with
                    // the purchase time is still built.
                    UserVIPGroupSetting ugs = new UserVIPGroupSettingService().GetModelById(upc.userVIPGroupSettingId);
                    if (ugs != null)
                    {
                        title = ugs.name;
                    }
                    html = "于" + upc.createTime.ToString() + "购买" + title + "套餐";
                }
                else
                {
                    html = "未购买会员";
                }
            }
            else if (usertype == "3")//车司机
            {
                var upc = new WorkerVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());
                if (upc != null)
                {
                    var ugs = new WorkerVIPGroupSettingService().GetModelById(upc.userVIPGroupSettingId);
                    if (ugs != null)
                    {
                        title = ugs.name;
                    }
                    // Only this branch appends the paid amount taken from upc.amount.
                    html = "于" + upc.createTime.ToString() + "购买" + title + "套餐,付款" + upc.amount.ToString()+"元";
                }
                else
                {
                    html = "未购买会员";
                }
            }

            return html;
        }
    }
}
