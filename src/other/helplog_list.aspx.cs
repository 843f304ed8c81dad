/*
 * Admin list page for HelpDiscountLog records, filtered by keyword, date range and a gettype
 * drop-down, with an Excel export. On first load InitSearch either builds criteria from the
 * controls through LoadSearch or restores them from Session under pageCode. Both routes end in
 * BindData, which turns the criteria into a filter dictionary, binds one page sorted by createtime
 * descending and writes the pager. The export reads the controls afresh, loads every matching
 * record from GongfuRecordService into a nine-column DataTable and passes it to ExportExcel.
 * GetAreaName and GetBuyVipInfo fill two of those columns.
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
    public partial class helplog_list : ManagePage
    {
        /// <summary>
        /// The value "gongfu_list" is the permission code, Session key and cookie key used
        /// throughout this page.
        /// </summary>
        public string pageCode = "gongfu_list";
        /// <summary>
        /// Empty at the start of every request. It is filled by InitSearch on first load, by
        /// LoadSearch on search, or by the export handler.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public decimal totalSumAmount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            // Criteria are restored only on first load. Postback handlers fill searchDic
            // themselves.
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
            // No saved criteria: take the defaults from the controls, save them and bind.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Saved criteria are copied back into the controls, and a non-empty page query
                // value replaces the stored page.
                searchDic = (Session[pageCode] as Dictionary<string, string>);

                string p = DTRequest.GetString("page");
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
                if (searchDic.ContainsKey("end"))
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
            // Uses the stored page when the key exists, otherwise the query's page value, and
            // ToInt(1) turns either into the page number.
            int page = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int size = GetPageSize(20); //每页数量
            Dictionary<string, string> p1 = new Dictionary<string, string>();
            if (searchDic.ContainsKey("keywords"))
            {
                if (!string.IsNullOrEmpty(searchDic["keywords"]))
                {
                    p1.Add("keywords", searchDic["keywords"]);
                }
            }
            // star and end are read without ContainsKey, relying on LoadSearch or the session copy
            // having stored them.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime time1;
                // A start that fails to parse sets time1 to now but adds no filter. Only a start
                // that parses is sent.
                if (!DateTime.TryParse(searchDic["star"], out time1))
                {
                    time1 = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out time1);
                    p1.Add("star", time1.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time2;
                // End is sent only when it parses, one day on. An end of the 5th is sent as the
                // 6th at 00:00, covering the whole 5th.
                if (DateTime.TryParse(searchDic["end"], out time2))
                {
                    DateTime.TryParse(searchDic["end"], out time2);

                    p1.Add("end", time2.AddDays(1).ToString());
                }
            }
            // A gettype of -1 or below means no type filter. For example, "0" is sent and "-1" is
            // not.
            if (searchDic["gettype"].ToInt() > -1)
            {
                p1.Add("gettype", searchDic["gettype"]);
            }

            // Only one page is fetched. TotalItems on the result is the full match count used by
            // the pager.
            Page<HelpDiscountLog> model = new HelpDiscountLogService().Page(page, size, p1, " order by createtime desc ");
            rptList.DataSource = model.Items;
            rptList.DataBind();
            txtPageNum.Text = size.ToString();
            //绑定页码
            string u = Utils.CombUrlTxt("helplog_list.aspx", "page={0}", "__id__");
            // Pager links carry ?page=N through the __id__ placeholder, and InitSearch reads that
            // value on the next GET.
            PageContent.InnerHtml = Utils.OutPageList(size, page, model.TotalItems, u, 8);
          
        }

        #region 行事件==========================
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // Delete permission is checked before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Walks every repeater row. Each row with chkId ticked is removed by its hidId value,
            // with one admin log entry per removal.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox ch = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (ch.Checked == true)
                {
                  
                    new HelpDiscountLogService().Remove(Id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除广告");
                }
            }
            JscriptMsg("删除数据成功！", "gongfu_list.aspx");
        }
        #endregion
        //修改分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is saved to the cookie. Other input leaves it unchanged, and
            // the redirect runs either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so InitSearch restores the criteria and BindData reads
            // the new size.
            Response.Redirect("helplog_list.aspx");
        }

        /// <summary>
        /// 根据用户设置获取分页数量
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A stored "50" gives 50. "0", text, or no cookie give the default.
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
            // Saving under pageCode lets pager links and redirects restore these criteria.
            Session[pageCode] = searchDic;

            BindData();
        }

        /// <summary>
        /// The export reads the two date boxes, the keyword and the gettype directly, and includes
        /// the end day as the list does.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // On a postback searchDic starts empty, because InitSearch runs only on first load.
            // The export therefore writes the four criteria from the controls itself, and they are
            // not saved to Session.
            Dictionary<string, string> p1 = new Dictionary<string, string>();
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["keywords"] = txtKey.Text.Trim();
            searchDic["gettype"] = ddlGetType.SelectedValue;
            if (!string.IsNullOrEmpty(searchDic["keywords"]))
            {
                p1.Add("keywords", searchDic["keywords"]);
            }
            // A gettype of -1 or below sends no type filter, as in BindData.
            if (searchDic["gettype"].ToInt() > -1)
            {
                p1.Add("gettype", searchDic["gettype"]);
            }

            // The start is passed as the typed text without parsing, unlike BindData, which sends
            // a parsed date string.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                p1.Add("star", searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                // An end that does not parse adds no end filter at all.
                if (DateTime.TryParse(searchDic["end"], out end))
                    p1.Add("end", end.AddDays(1).ToString());
            }
            // Nine columns, filled by position in the loop below. A new column must be added here
            // and at the matching index there.
            DataTable dt = new DataTable();
            dt.Columns.Add("收货人");
            dt.Columns.Add("详细地址");
            dt.Columns.Add("收货电话");
            dt.Columns.Add("尺码");
            dt.Columns.Add("时间)");
            dt.Columns.Add("处理状态");
            dt.Columns.Add("备注");
            dt.Columns.Add("会员情况");
            dt.Columns.Add("数量");
            // Fetches every matching record, not one page, sorted newest first.
            var list = new GongfuRecordService().GetAllRecordList(p1, " order by createtime desc");
            foreach (var item in list)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.ReceiveName;
                // The area name is non-empty only for records before GetAreaName's cutoff, and it
                // is put in front of the detail address.
                dr[1] = GetAreaName(item.BusinessId, item.CreateTime) + item.DetailAddr;
                dr[2] = item.ReceiveTel;
                dr[3] = item.DressSize;
                dr[4] = item.CreateTime;

                // "已处理" is written when OrderNo is "2". Otherwise the cell is left blank.
                dr[5] = item.OrderNo == "2" ? "已处理" : "";

                dr[6] = item.Remark;
                // BusinessId and UserType are passed as strings. GetBuyVipInfo gives a summary
                // only for types "2" and "3" and an empty cell otherwise.
                dr[7] = GetBuyVipInfo(item.BusinessId.ToString(), item.UserType.ToString());
                dr[8] = item.count.ToString();
                dt.Rows.Add(dr);
            }
            // ExportExcel receives the filled table and the file title.
            ExportExcel(dt, "示例公司工服申请记录");
          
        }
        /// <summary>
        /// Returns an area name only for a record made before the fixed cutoff in the code; later
        /// records give an empty string.
        /// </summary>
        public string GetAreaName(object userId, object createTime)
        {
            string name = string.Empty;
            // The cutoff is compared with the record's creation time. createTime must convert to a
            // DateTime, or Convert.ToDateTime throws.
            if (Convert.ToDateTime(createTime) < DateTime.Parse("2021-11-03"))
            {
                // Looks up the user's receive address with the fixed argument 3 and uses its
                // Areaname. When none is found, the name stays empty.
                ReceiveAddress ra = new ReceiveAddressService().GetModelByUserId(userId.ToString(), 3);
                if (ra != null)
                    name = ra.Areaname;
            }
           
            return name;
        }

        /// <summary>
        /// Builds a purchase summary from the user's top VIP record. Type "2" uses the user VIP
        /// services, type "3" uses the worker VIP services and adds the paid amount, and other
        /// types give an empty string.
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
                    // A missing group setting leaves the title empty, but the sentence with the
                    // purchase time is still built.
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
