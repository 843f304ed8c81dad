/*
 * Lists money-sending log entries per order with a key search and paging. It follows the same
 * pattern as the other list pages: criteria are saved in Session under pageCode, restored by
 * InitSearch when pager links bring back only a page number, and the page size is kept in a
 * cookie. The get* helpers are called by the markup per row. They work out an order's total as one
 * fifth of its brokerage, the latest send time or number of sends, the sender's phone, and the
 * balance still to send.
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
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class sendMoneyLogList : ManagePage
    {
        public string pageCode = "sendMoneyLogList";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<SendMoneyLog> SendMoneyLoglist = new List<SendMoneyLog>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        /// <summary>
        /// 搜索查询初始化查询
        /// </summary>
        private void InitSearch()
        {
            // The first visit builds and stores new criteria; later visits restore the saved key
            // into txtKey before binding.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                // A page value from a pager link replaces the saved one; without it the saved page
                // is reused.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                //设置搜索值

                txtKey.Text = searchDic["key"];
                
                BindData();
            }
        }
        public decimal getTotalAmount(string OrderNo)
        {
           AccountLog accountLogEntity = new AccountLogService().GetAccountLogByOrderno(OrderNo);
            // One fifth of the brokerage, e.g. a brokerage of 100 gives 20.
            decimal totalAmount = accountLogEntity.brokerage / 5;
            return totalAmount;
        }
        public string getSendMoney(string OrderNo,int type)
        {
            // The list is sorted newest first, so FirstOrDefault is the latest send. Type 1
            // returns its time as text, or null when there are no sends; type 2 returns the number
            // of sends; any other type returns "".
            List<SendMoneyLog> sendMoneyList = new SendMoneyLogService().GetByOrderno(OrderNo," order by createtime desc");
            if (type==1)
            {
                return sendMoneyList.FirstOrDefault()?.createTime.ToString();
            }
            else if (type==2)
            {
                return sendMoneyList.Count.ToString();
            }
            else
            {
                return "";
            }
        }
        public string getFromUser(string OrderNo)
        {
            // Returns null when no order has this number.
            return new OrderService().GetOrderByOrderNo(OrderNo)?.yhTel;
        }
        public decimal getBalanceAmount(string OrderNo)
        {
            AccountLog accountLogEntity = new AccountLogService().GetAccountLogByOrderno(OrderNo);
            decimal totalAmount = accountLogEntity.brokerage / 5;
            decimal balanceAmount= new SendMoneyLogService().GetTotalAmountByOrderno(OrderNo);
            // With a brokerage of 100 and 12.5 already sent: 20 − 12.5 = 7.5.
            return totalAmount - balanceAmount;
        }
        /// <summary>
        /// 搜索查询
        /// </summary>
        private void LoadSearch()
        {
            // Every new search goes back to page 1.
            searchDic["key"] = txtKey.Text;

            searchDic["page"] = "1";
            
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// 查询数据并绑定
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> where = new Dictionary<string, string>();
            // The key filter is added only when a key was entered; an empty where returns the
            // unfiltered list.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("key", searchDic["key"]);
            }
           
            
            // A page value that does not parse falls back to 30.
            int page = StringExt.ToInt(searchDic["page"], 30);
            // The cookie size is used when it is positive, otherwise 30.
            int pageSize = GetPageSize(30); //每页数量

            List<SendMoneyLog> dataSource = new SendMoneyLogService().GetOrderlist(page, pageSize, where);
            SendMoneyLoglist = dataSource;
            // The pager total is fetched separately with the same page, size and filter.
            int totalCount = new SendMoneyLogService().GetOrderlistCount(page, pageSize, where);
            txtPageNum.Text = pageSize.ToString();
            string orderBy = Utils.CombUrlTxt("sendMoneyLogList.aspx", "page={0}", "__id__");
            // The link template carries only the page number; the key comes back from Session
            // through InitSearch.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, totalCount, orderBy, 8);
        }
        /// <summary>
        /// 获取分页大小
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only positive sizes are written to the cookie.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // Reloading by GET makes Page_Load rebind with the new cookie size.
            Response.Redirect("sendMoneyLogList.aspx");
        }
    }
}
