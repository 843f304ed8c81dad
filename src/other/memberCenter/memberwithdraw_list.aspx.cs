/*
 * Lists member VIP account log entries, with filters for user key, date range, car type and city,
 * a total amount for the filter, and an Excel export. On the first request, Page_Load fills the
 * two dropdowns and then calls InitSearch. InitSearch either starts a fresh search or restores the
 * filters saved in session under pageCode. The search button calls LoadSearch, which copies the
 * controls into searchDic, saves it to session and calls BindData. BindData turns searchDic into a
 * query dictionary for the total and for the current page. The export button builds its own filter
 * from the text boxes and writes every matching row into a DataTable.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public class memberwithdraw_list : ManagePage
    {
        protected HtmlForm form1;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected DropDownList ddlOpenCar;
        protected DropDownList ddlOpenCity;
        protected Button btnSearch;
        protected Button btnExport;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        #region 页面变量

        public string pageCode = "memberwithdraw_list";
        /// <summary>
        /// Shared through Session[pageCode] between requests. LoadSearch always sets the keys key,
        /// page, star, end, cartype and city, and BindData reads them.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<UserVIPAccountLog> UserVIPAccount = new List<UserVIPAccountLog>();
        private string cityName = string.Empty;
        /// <summary>
        /// Set by BindData to the total for the current filter over all pages, not only the page
        /// shown.
        /// </summary>
        public decimal totalAmount = 0.0M;
        #endregion 页面变量

        #region 事件方法
        /// <summary>
        /// The dropdowns are bound before InitSearch, because restoring a saved selection looks the
        /// value up among their items.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.DropDownListBind();
                this.InitSearch();
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        #endregion 事件方法
        #region 搜索使用的方法
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            // A new search always starts again at page 1.
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cartype"] = this.ddlOpenCar.SelectedValue;
            searchDic["city"] = this.ddlOpenCity.SelectedValue;
            Session[pageCode] = searchDic;
            this.BindData();
        }

        private void InitSearch()
        {
            // No saved search in this session yet, so one is built from the controls as they are
            // and saved.
            if (Session[pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string tmp_page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(tmp_page))
                {
                    // A page number in the query string overrides the saved one, so pager links
                    // keep the saved filters.
                    searchDic["page"] = tmp_page;
                }
                // These keys are read without a check, which relies on the dictionary having been
                // saved by LoadSearch or the export.
                this.txtKey.Text = searchDic["key"];
                this.txtStar.Text = searchDic["star"];
                this.txtEnd.Text = searchDic["end"];
                if (searchDic.ContainsKey("cartype"))
                {
                    // If the saved value is no longer in the list, FindByValue finds no item and
                    // no match is selected.
                    this.ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("city"))
                {
                    this.ddlOpenCity.SelectedIndex = ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));
                }
                this.BindData();
            }
        }

        #endregion 搜索使用的方法
        #region 页面数据绑定和分页

        /// <summary>
        /// 页面初始化数据
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The key is resolved to one user. When none matches, the null-conditional gives
                // null and "userId" is still added with a null value.
                string userId = new UserBusinessService().GetByUserAndType(searchDic["key"].ToString().Trim())?.id.ToString();
                dic.Add("userId", userId);
            }
            int page = RENVENIX.Common.StringExt.ToInt(searchDic["page"], 1);
            int size = GetPageSize(10);
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                // A start date that does not parse adds no start filter. The value assigned to
                // star here is not passed on.
                if (!DateTime.TryParse(searchDic["star"], out star)) { star = DateTime.Now; }
                else
                {
                    DateTime.TryParse(searchDic["star"], out star);
                    dic.Add("star", star.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    // The end date is sent one day later, so a date typed without a time becomes
                    // midnight of the following day.
                    dic.Add("end", end.AddDays(1).ToString());
                }
            }
            // "-1" is the code of the placeholder item added in DropDownListBind, so picking it
            // means no car-type filter.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1"))
            {
                dic.Add("cartype", (searchDic["cartype"]));
            }
            if (searchDic.ContainsKey("city") && !searchDic["city"].Equals("") && !searchDic["city"].Equals("请选择城市"))
            {
                // The dropdown value is the city name, and only its first two characters are sent
                // as the city filter.
                string key = searchDic["city"].Substring(0, 2);
                dic.Add("city", key);
            }
            //查询汇总
            totalAmount = new UserVIPAccountLogService().GetPlatformDriverUserVipIncome(dic);
            // The result gives both the rows of this page and TotalItems, and the pager is built
            // from TotalItems.
            var list = new UserVIPAccountLogService().Page(page, size, dic, " order by createtime desc");
            UserVIPAccount = list.Items;
            this.txtPageNum.Text = size.ToString();
            #region 分页数据
            string pageUrl = RENVENIX.Common.Utils.CombUrlTxt("memberwithdraw_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(size, page, list.TotalItems, pageUrl, 8);
            #endregion
        }


        #endregion
        #region 导出Excel
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The saved search is reused when there is one, and the text filters from the boxes
            // are written over it.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            // The export uses a separate filter: the key is sent as "name", the start date is passed
            // unparsed, and vehicle type and city are not applied.
            searchDic["tel"] = txtKey.Text;
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["page"] = "1";
            // The export also saves its filters to session with page 1, so the next list load
            // starts from them.
            Session[pageCode] = searchDic;

            int page = 1;
            // The export always reads the first 100000 rows, whatever the on-screen page size.
            int size = 100000;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                dic.Add("star", searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    dic.Add("end", end.AddDays(1).ToString());
                }
            }
            var list = new UserVIPAccountLogService().Page(page, size, dic, " order by createtime desc");
            // The order in which columns are added fixes the indexes 0 to 6 used when filling each
            // row below.
            var dt = new DataTable();
            dt.Columns.Add("司机姓名");
            dt.Columns.Add("交易金额");
            dt.Columns.Add("交易单号");
            dt.Columns.Add("交易状态");
            dt.Columns.Add("支付类型");
            dt.Columns.Add("城市");

            dt.Columns.Add("操作时间");

            foreach (var item in list.Items)
            {
                var row = dt.NewRow();
                row[0] = GetUserName(item.userId, "");
                row[1] = item.amount;
                row[2] = item.orderTradeNo;
                row[3] = this.GetStatus(item.status);
                row[4] = this.GetPayType(item.payType);
                row[5] = item.city;
                row[6] = item.createTime;

                dt.Rows.Add(row);
            }
            this.ExportExcel(dt, "会员列表");
        }
        #endregion

        #region 数据格式化处理
        /// <summary>
        /// Only 1 means success. 0 and every other value give the failure text.
        /// </summary>
        public string GetStatus(int status)
        {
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
        /// <summary>
        /// Every value, 1 or not, returns the same label.
        /// </summary>
        public string GetType(int type)
        {
            switch (type)
            {
                case 1:
                    return "缴纳会员费";

                default:
                    return "缴纳会员费";
            }
        }

        /// <summary>
        /// 1 is WeChat Pay and 2 is Alipay. Any other value is shown as a balance payment.
        /// </summary>
        public string GetPayType(int type)
        {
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

        public string GetDeviceNameByUserid(string id)
        {
            return new UserBusinessService().GetById(id).name;
        }

        #endregion 数据格式化处理

        #region 获取页面显示最大数量
        /// <summary>
        /// A positive integer in the cookie wins. Anything else, such as "0" or a missing cookie,
        /// falls back to the default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(RENVENIX.Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// A valid positive size is saved to the cookie, and the redirect reloads the list so that
        /// GetPageSize picks it up.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    RENVENIX.Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("memberwithdraw_list.aspx");
        }
        #endregion 获取页面显示最大数量

        #region 初始化下拉框
        private void DropDownListBind()
        {
            List<CarTypeDictionary> userCarlist = new CarTypeDictionaryService().GetCarListByStatus();
            // The placeholder has code -1, which BindData treats as "no car-type filter".
            userCarlist.Insert(0, new CarTypeDictionary { code = -1, name = "请选择车型" });

            this.ddlOpenCar.DataSource = userCarlist;
            this.ddlOpenCar.DataTextField = "name";
            this.ddlOpenCar.DataValueField = "code";
            this.ddlOpenCar.DataBind();
            List<Area> citylist = new AreaService().GetAreaListByStatus();
            // The placeholder has only a name. Because the value field is also the name, BindData
            // recognises it by its text.
            citylist.Insert(0, new Area { name = "请选择城市" });
            this.ddlOpenCity.DataSource = citylist;
            this.ddlOpenCity.DataTextField = "name";
            this.ddlOpenCity.DataValueField = "name";
            this.ddlOpenCity.DataBind();
        }
        #endregion
        /// <summary>
        /// 司机开通城市
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverCity(Guid id)
        {
            // Returns null when no user is found for the id.
            return new UserBusinessService().GetById(id.ToString())?.city;
        }
    }
}
