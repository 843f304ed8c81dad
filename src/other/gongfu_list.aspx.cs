/*
 * Lists GongfuRecord entries filtered by type, keyword and date range, with paging, a total
 * amount, deletion of checked rows and an Excel export. The search criteria live in a dictionary
 * stored in Session under pageCode, so paging links and later visits restore the last filters.
 * LoadSearch rebuilds that dictionary from the form, and BindData turns it into a query dictionary
 * for GongfuRecordService. Page size is read from a cookie that txtPageNum_TextChanged writes. The
 * export builds its filter from the current form and fills each row's address and membership text
 * through GetAreaName and GetBuyVipInfo.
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
using RENVENIX.Common;
using RENVENIX.Content.Service;
using static RENVENIX.Common.DTEnums;
using System.Data;

namespace RENVENIX.Web.admin.other
{
    public class gongfu_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlGetType;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.WebControls.HiddenField hidValue;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        /// <summary>
        /// One value serves three purposes: the permission code, the Session key for saved criteria
        /// and the cookie name for page size.
        /// </summary>
        public string pageCode = "gongfu_list";
        /// <summary>
        /// Keys used are gettype, page, keywords, star and end; on a return visit InitSearch
        /// replaces this instance with the one from Session.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Set by BindData from the service total. The service receives only the filters, not the
        /// page index or size.
        /// </summary>
        public decimal totalSumAmount = 0m;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any button handler.
            ChkAdminLevel(pageCode, ActionEnum.View.ToString());//检查权限


            // Postbacks don't rebind here; each handler binds or redirects on its own.
            if (!IsPostBack)
            {
                InitSearch();//初始化显示
                // The null-conditional leaves the hidden value null when no admin info is
                // returned.
                hidValue.Value = GetAdminInfo()?.user_name;
            }
        }

        private void InitSearch()
        {
            // On the first visit in a session the criteria come from the form controls, which are
            // still empty at this point.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A paging link such as gongfu_list.aspx?page=3 overrides the saved page with "3".
                string page = DTRequest.GetString("page");
                // These indexers throw if a key is missing; LoadSearch always writes all five
                // keys.
                txtKey.Text = searchDic["keywords"];
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                ddlGetType.SelectedValue = searchDic["gettype"];
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }

                BindData();
            }
        }


        public void BindData()
        {
            // The saved page wins over the query string, and 1 is passed to ToInt as the fallback.
            int pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int pageSize = GetPageSize(20);

            // Only criteria that are set go into dic, so the service sees no key for an unused
            // filter.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (searchDic.ContainsKey("keywords"))
            {
                if (!string.IsNullOrEmpty(searchDic["keywords"]))
                {
                    dic.Add("keywords", searchDic["keywords"]);
                }
            }

            // A start date that fails to parse adds no start filter.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime dt;
                if (!DateTime.TryParse(searchDic["star"], out dt))
                {
                    dt = System.DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out dt);
                    dic.Add("star", dt.ToString());
                }
            }

            // One day is added to the parsed end, so a date-only end such as the 10th becomes
            // midnight of the 11th and includes the whole day.
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt;
                if (DateTime.TryParse(searchDic["end"], out dt))
                {
                    DateTime.TryParse(searchDic["end"], out dt);
                    dic.Add("end", dt.AddDays(1).ToString());
                }

            }

            // A gettype of -1 or lower means no type filter.
            if (searchDic["gettype"].ToInt() > -1)
            {
                dic.Add("gettype", searchDic["gettype"]);
            }

            totalSumAmount = (new GongfuRecordService()).GetTotalAmountAsSo(dic);
            // Rows come back newest first. The paging HTML below is built from the same page size
            // and TotalItems.
            Page<GongfuRecord> data = (new GongfuRecordService()).Page(pageIndex, pageSize, dic, " order by createtime desc ");
            rptList.DataSource = data.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The __id__ token in this URL template stands for the page number when OutPageList
            // builds the links.
            string pageUrl = Utils.CombUrlTxt("gongfu_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, data.TotalItems, pageUrl, 8);
        }


        /// <summary>
        /// Reads the repeater rows restored on postback and removes each checked row with its own
        /// service call and log entry. It then shows a message and returns to the list.
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());//检查权限
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // The casts expect each repeater item to contain hidId and chkId; if either is
                // missing, FindControl returns null and the next member access throws.
                string id = ((System.Web.UI.WebControls.HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {

                    new GongfuRecordService().Remove(id);
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除广告", null, 0);
                }
            }
            JscriptMsg("删除数据成功！", "gongfu_list.aspx");
        }

        #region txtPageNum_TextChanged 修改每页显示条数
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int num;
            // Input that is not numeric, or is zero or negative, leaves the cookie unchanged.
            if (int.TryParse(txtPageNum.Text.Trim(), out num))
            {
                if (num > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", num.ToString(), 4 * 3600);
                }
            }
            // The redirect reloads the page so that BindData picks up the new cookie value.
            Response.Redirect("gongfu_list.aspx");
        }

        /// <summary>
        /// With a cookie of "50" this returns 50. With no cookie, a value like "abc" or a value of
        /// "0", it returns the default, which BindData passes as 20.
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

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        private void LoadSearch()
        {

            // The page resets to 1 so that a new search starts at the first page.
            searchDic["gettype"] = ddlGetType.SelectedValue;
            searchDic["page"] = "1";
            searchDic["keywords"] = txtKey.Text.Trim();
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;


            // Saving the criteria lets later GET requests restore the filters and the page.
            Session[pageCode] = searchDic;

            BindData();
        }


        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Filters come straight from the form and are not saved to Session. The start text is
            // passed as typed, while the end gets the same plus-one-day handling as in BindData.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["keywords"] = txtKey.Text.Trim();
            searchDic["gettype"] = ddlGetType.SelectedValue;
            if (!string.IsNullOrEmpty(searchDic["keywords"]))
            {
                dic.Add("keywords", searchDic["keywords"]);
            }
            if (searchDic["gettype"].ToInt() > -1)
            {
                dic.Add("gettype", searchDic["gettype"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                dic.Add("star", searchDic["star"]);

            }

            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                    dic.Add("end", end.AddDays(1).ToString());
            }
            // The row assignments below use indexes 0 to 8, so they must follow the order in which
            // these columns are added.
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
            // Fetches every matching record without paging, newest first.
            List<GongfuRecord> list = new GongfuRecordService().GetAllRecordList(dic, " order by createtime desc");
            foreach (GongfuRecord item in list)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.ReceiveName;
                // GetAreaName returns an area prefix only for records created before its cutoff;
                // newer rows export just DetailAddr.
                dr[1] = GetAreaName(item.BusinessId, item.CreateTime) +item.DetailAddr;
                dr[2] = item.ReceiveTel;
                dr[3] = item.DressSize;
                dr[4] = item.CreateTime;
                // Only an OrderNo of "2" gets the processed label; any other value leaves the cell
                // empty.
                dr[5] = item.OrderNo == "2" ? "已处理" : "";
                dr[6] = item.Remark;
                // BusinessId is passed as the user id for the membership lookup.
                dr[7] = GetBuyVipInfo(item.BusinessId.ToString(),item.UserType.ToString());
                dr[8] = item.count.ToString();
                dt.Rows.Add(dr);
            }
            this.ExportExcel(dt, "示例企业工服申请记录");
        }

        /// <summary>
        /// 获取收获地址（2021/11/03后改为下拉框方式选择省市区地址所以只获取2021/11/03之前的）
        /// </summary>
        /// <param name="userId"></param> 
        public string GetAreaName(object userId, object createTime)
        {
            // Returns an empty string for records created on or after the cutoff, or when the
            // service finds no address.
            string areaName = string.Empty;
            //2021/11/03之前
            if (Convert.ToDateTime(createTime) < DateTime.Parse("2021-11-03"))
            {
                ReceiveAddress receiveAddress = new ReceiveAddressService().GetModelByUserId(userId.ToString(), 3);
                if (receiveAddress != null)
                {
                    areaName = receiveAddress.Areaname;
                }
            }
            return areaName;
        }

        /// <summary>
        /// 购买会员信息
        /// </summary>
        public string GetBuyVipInfo(object userid ,object type)
        {
            // Type "2" and type "3" each query their own pair of services. Any other type returns
            // an empty string.
            string result = string.Empty;
            string t= type.ToString();
            string name = "";
            //如果是司机
            if (t == "2")
            {
                // A null result produces the "no membership bought" text.
                var info = new UserVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());

                if (info != null)
                {
                    var typeName = new UserVIPGroupSettingService().GetModelById(info.userVIPGroupSettingId);
                    if (typeName != null)
                    {
                        name = typeName.name;
                    }
                    // If the group setting is not found, the name is empty and the text still
                    // shows the purchase time.
                    result = "于" + info.createTime.ToString() + "购买" + name + "套餐";
                }
                else
                {
                    result = "未购买会员";
                }
            }
            //如果是工人
            else if (t == "3")
            {
                var info = new WorkerVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());
                if (info != null)
                {
                    var typeName = new WorkerVIPGroupSettingService().GetModelById(info.userVIPGroupSettingId);
                    if (typeName != null)
                    {
                        name = typeName.name;
                    }
                    // Unlike type "2", this text also includes the amount paid.
                    result = "于" + info.createTime.ToString() + "购买" + name + "套餐,付款" + info.amount.ToString() + "元";
                }
                else
                {
                    result = "未购买会员";
                }
            }

            return result;
        }
    }
}
