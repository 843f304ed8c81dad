/*
 * Lists worker VIP account log entries for an admin, with filters, income and refund totals,
 * paging and an Excel export. As on the snap-buy page, the raw filters live in searchDic, which is
 * saved in Session under pageCode so InitSearch can restore them on a later GET. BindData turns
 * searchDic into service filters and loads the totals and one page of rows. btnExport_Click starts
 * from the saved filters, overwrites them with the current control values and exports up to 100000
 * rows. The worker-type dropdown uses integer codes and the city dropdown uses names.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public class memberworkerwithdraw_list : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCar;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCity;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        /// <summary>
        /// Used as both the Session key for the saved filters and the page-size cookie name.
        /// </summary>
        public string pageCode = "memberworkerwithdraw_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<WorkerVIPAccountLog> UserVIPAccount = new List<WorkerVIPAccountLog>();
        private string cityName = string.Empty;

        public Decimal totalAmount = 0.0M;
        public Decimal totalRefundAmount = 0.0M;

        /// <summary>
        /// Set only on the first, non-postback load; postbacks keep the empty default.
        /// </summary>
        public string adminName = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                adminName = ManagerUtils.GetCurrentUser().user_name;
                // The dropdowns are bound before InitSearch restores their selections.
                DropDownListBind();
                InitSearch();
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        /// <summary>
        /// Copies the controls into searchDic, resets to page 1 and saves to Session before
        /// binding.
        /// </summary>
        void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["workertype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = ddlOpenCity.SelectedValue;
            Session[pageCode] = searchDic;
            BindData();
        }
        void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // A "page" query-string value overrides the stored page, which is how the pager
                // links move between pages.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                // The saved values are matched against items that Page_Load bound just before this
                // call. An unmatched value gives index -1, which clears the selection.
                if (searchDic.ContainsKey("workertype"))
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["workertype"]));
                if (searchDic.ContainsKey("city"))
                    ddlOpenCity.SelectedIndex = ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                UserWorker user = new UserWorkerService().GetByTel(searchDic["key"].ToString().Trim());
                // An unknown phone adds a userId filter with a null value instead of leaving the
                // filter out.
                string userId = user == null ? null : user == null ? null : user.id.ToString();
                dic.Add("userId", userId);
            }
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10);
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime st;
                // An unparsable start date is still added, as the default DateTime value.
                DateTime.TryParse(searchDic["star"], out st);
                dic.Add("star", st.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                dic.Add("end", end.AddDays(1).ToString());
            }
            // "-1" is the code of the placeholder worker type, so it means no filter.
            if (searchDic.ContainsKey("workertype") && !searchDic["workertype"].Equals("") && !searchDic["workertype"].Equals("-1"))
            {
                dic.Add("workertype", searchDic["workertype"]);
            }
            if (searchDic.ContainsKey("city") && !searchDic["city"].Equals("") && !searchDic["city"].Equals("请选择城市"))
            {
                // Only the first two characters of the city name are sent; a name such as "ABC"
                // gives "AB". This needs a name at least two characters long.
                string cityCode = searchDic["city"].Substring(0, 2);
                dic.Add("city", cityCode);
            }
            // Both totals use the same filters as the page query.
            totalAmount = new WorkerVIPAccountLogService().GetPlatformDriverUserVipIncome(dic);
            totalRefundAmount = new WorkerVIPAccountLogService().GetPlatformRefundVipIncome(dic);
            Page<WorkerVIPAccountLog> model = new WorkerVIPAccountLogService().Page(pageIndex, pageSize, dic, " order by createtime desc");

            UserVIPAccount = model.Items;
            txtPageNum.Text = pageSize.ToString();
            string url = Utils.CombUrlTxt("memberworkerwithdraw_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, model.TotalItems, url, 8);
        }
        /// <summary>
        /// The export uses the list's filters and, as the list does, moves the end date forward one
        /// day.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved dictionary when there is one, so keys such as "page" carry
            // over. It then overwrites them with the current control values.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            // "tel" is stored beside "key", but the filters below read only "key".
            searchDic["tel"] = txtKey.Text;
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["workertype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = ddlOpenCity.SelectedValue;
            Session[pageCode] = searchDic;
            // The export always reads the first 100000 rows, whatever the on-screen page size.
            int pageIndex = 1;
            int pageSize = 100000;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                UserWorker user = new UserWorkerService().GetByTel(searchDic["key"].ToString().Trim());
                dic.Add("userId", user == null ? null : user.id.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                // Unlike BindData, the start date is passed through as typed, not parsed and
                // reformatted.
                dic.Add("star", searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                dic.Add("end", end.AddDays(1).ToString());
            }
            // These keys need no ContainsKey check because they were assigned just above.
            if (!searchDic["workertype"].Equals("") && !searchDic["workertype"].Equals("-1"))
            {
                dic.Add("workertype", searchDic["workertype"]);
            }
            if (!searchDic["city"].Equals("") && !searchDic["city"].Equals("请选择城市"))
            {
                dic.Add("city", searchDic["city"].Substring(0, 2));
            }
            Page<WorkerVIPAccountLog> model = new WorkerVIPAccountLogService().Page(pageIndex, pageSize, dic, " order by createtime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("工人姓名");
            dt.Columns.Add("交易金额");
            dt.Columns.Add("交易单号");
            dt.Columns.Add("交易状态");
            dt.Columns.Add("支付类型");
            dt.Columns.Add("城市");
            dt.Columns.Add("操作时间");
            foreach (WorkerVIPAccountLog item in model.Items)
            {
                System.Data.DataRow row = dt.NewRow();
                // Each row makes its own worker lookup for the name.
                row[0] = GetDeviceNameByUserid(item.userId);
                row[1] = item.amount;
                row[2] = item.orderTradeNo;
                row[3] = GetStatus(item.status);
                row[4] = GetPayType(item.payType);
                row[5] = item.city;
                row[6] = item.createTime;
                dt.Rows.Add(row);
            }
            ExportExcel(dt, "会员列表");
        }

        public string GetStatus(int status)
        {
            // Only 1 counts as success; 0 and every other status read as failure.
            switch (status)
            {
                case 1:
                    return "成功";
                case 0:
                    return "失败";
                default:
                    return "失败";
            }
        }
        public string GetType(int type)
        {
            // Every value maps to the same text.
            switch (type)
            {
                case 1:
                    return "缴纳会员费";
                default:
                    return "缴纳会员费";
            }
        }

        public string GetPayType(int type)
        {
            // 1 is WeChat Pay and 2 is Alipay; every other value is shown as balance payment.
            switch (type)
            {
                case 1:
                    return "微信支付";
                case 2:
                    return "支付宝支付";
                default:
                    return "余额支付";
            }
        }
        public new string GetDeviceNameByUserid(string id)
        {
            return new UserWorkerService().GetById(id)?.name;
        }

        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // Uses the cookie value only when it parses as a positive integer; otherwise the
            // default is used.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                    return pagesize;
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
            }
            // The redirect makes a fresh GET so the new page size takes effect with the filters
            // saved in Session.
            Response.Redirect("memberworkerwithdraw_list.aspx");
        }
        private void DropDownListBind()
        {
            List<WorkerTypeDictionary> worker = new WorkerTypeDictionaryService().GetWorkerListByStatus();
            // The placeholder's code of -1 is the value that BindData and the export skip.
            worker.Insert(0, new WorkerTypeDictionary { code = -1, name = "请选择工种" });
            ddlOpenCar.DataSource = worker;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();
            List<Area> city = new AreaService().GetAreaListByStatus();
            // The placeholder city has only a name. Because names are the values, its value is the
            // placeholder text, which BindData and the export treat as no city filter.
            city.Insert(0, new Area { name = "请选择城市" });
            ddlOpenCity.DataSource = city;
            ddlOpenCity.DataTextField = "name";
            ddlOpenCity.DataValueField = "name";
            ddlOpenCity.DataBind();
        }
        public string GetDriverCity(Guid id)
        {
            return new UserWorkerService().GetById(id.ToString())?.city;
        }
    }
}
