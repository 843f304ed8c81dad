/*
 * Shows and manages one car-group order package: the orders that share a group id, plus the group
 * record itself. Page_Load either runs a one-off action for a single order given by orderNo and
 * action, or sets up the page and binds the group's orders. LoadSearch and InitSearch keep the
 * page number and group id in a Session dictionary. Both then call BindData, which fills
 * orderGroup and orderList and greys out buttons from the order states. Every click handler
 * reloads that state first, then pushes, cancels or marks payment on the loaded orders or group.
 */
using RENVENIX.Common;
using RENVENIX.Common.Enum;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web.Services;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class cargrouporder_edit : ManagePage
    {
        public int type = 1;
        /// <summary>
        /// pageCode is both the Session key for searchDic and the cookie name read by GetPageSize,
        /// so every visit to this page in one session shares one saved search.
        /// </summary>
        public string pageCode = "cargrouporder_edit";
        /// <summary>
        /// Holds "page" and "groupid"; when restored from Session it is the same dictionary object,
        /// so changes made in InitSearch stay in Session without writing it back.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Only the current page of orders, so every count and loop below covers that page alone.
        /// </summary>
        public List<Order> orderList = new List<Order>();
        /// <summary>
        /// Replaced by BindData only when a group row is found, otherwise this fresh object stays,
        /// so it is not null after construction.
        /// </summary>
        public OrderGroup orderGroup = new OrderGroup();
        private Guid uuid;

        private string groupid = string.Empty;
        private string action;
        //订单号
        private string orderNo;
        private bool isEdit = false;
        /// <summary>
        /// A new page instance serves each request, so this count starts at zero for every push
        /// click.
        /// </summary>
        private int _pushCount=0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // An empty groupid makes BindData filter by Guid.Empty, which loads no group and no
            // orders.
            groupid = DTRequest.GetString("groupid").ToString();
            var isEditStr = DTRequest.GetString("isEdit").ToString();
            action = DTRequest.GetString("action").ToLower();
            orderNo = DTRequest.GetString("orderNo").ToLower();
            // These attributes are set on every request, so the hint text is put back whenever the
            // box is left empty.
            IsPayOrderRemorks.Attributes.Add("Value", "请输入用户支付备注");
            IsPayOrderRemorks.Attributes.Add("OnFocus", "if(this.value=='请输入用户支付备注') {this.value=''}");
            IsPayOrderRemorks.Attributes.Add("OnBlur", "if(this.value==''){this.value='请输入用户支付备注'}");

            // The action path needs both values; it skips the isEdit handling and InitSearch
            // below.
            if (!string.IsNullOrWhiteSpace(orderNo) && !string.IsNullOrWhiteSpace(action))
            {
            

                var orderModel = new OrderService().GetOrderInfo(orderNo);
                // A null order also compares unequal through ?., so only a found order marked
                // CarGroupOrderEnum.拼车订单 is handled.
                if (orderModel?.isCarGroupOrder != (int)CarGroupOrderEnum.拼车订单)
                {
                    return;
                }
                switch (action.ToLower())
                {
                    case "payorder":
                        // Taking the group id from the order and calling LoadSearch resets to page
                        // 1 of that group and fills orderGroup and orderList before the count
                        // below.
                        groupid = orderModel.GroupId.ToString(); LoadSearch();
                        // A status above 6 only adds a message; the completion check still runs.
                        if (orderModel.status > 6)
                            {
                                JscriptMsg($"订单支付完成");
                            }
                        if (orderGroup != null && orderList != null)
                        {
                            var finishCount = 0;
                            // The group is marked finished only when the finished orders on the
                            // loaded page equal carCount exactly, e.g. carCount 3 with three
                            // orders in 订单完成 sets status 1, two leave it unchanged.
                            foreach (var orderItem in orderList)
                            {
                                if (orderItem.status == (int)Content.Enum.OrderStatus.订单完成)
                                {
                                    finishCount++;
                                }
                            }
                            if (finishCount == orderGroup.carCount)
                            {
                                //完成
                                orderGroup.status = 1;
                                new OrderGroupService().Save(orderGroup);
                                JscriptMsg($"订单已完成");
                            }
                        }
                        break;
                    case "checkorderpackage":
                        // Only an order in 已确认 moves to 等待支付; any other status changes nothing and
                        // shows no message.
                        if (orderModel.status == (int)Content.Enum.OrderStatus.已确认)
                        {
                            new OrderService().alterOrderStatus(orderModel.yhId, orderModel.orderNo, (int)Content.Enum.OrderStatus.等待支付);

                            JscriptMsg($"订单已确认");
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(isEditStr))
                {
                    // Convert.ToBoolean takes "true" or "false" in any case and throws
                    // FormatException for other text.
                    isEdit = Convert.ToBoolean(isEditStr);
                    // Only an explicit false hides the action buttons and remark box; a missing
                    // parameter leaves them visible.
                    if (!isEdit)
                    {
                        btnPushOrder.Visible = false;
                        btnCancelOrder.Visible = false;
                        btnIsPayOrder.Visible = false;
                        IsPayOrderRemorks.Visible = false;
                    }
                }
                // Button clicks are postbacks and skip this, so each click handler loads the data
                // itself.
                if (!IsPostBack)
                {
                    InitSearch();
                }
            }
        }

        private void InitSearch()
        {
            // The first visit in a session starts a new search at page 1; later visits reuse the
            // saved dictionary.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Session[pageCode] as Dictionary<string, string>);
                //分页参数，需要检验
                string page = DTRequest.GetString("page");
                string groupIdtmep = DTRequest.GetString("groupId");
                // A page parameter overrides the saved page, e.g. "?page=3&groupid=…" binds page
                // 3; without it the saved page is reused.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // The saved group id is replaced only when the request has one; BindData still
                // tests the groupid field, so an empty value loads nothing even if Session holds
                // an id.
                if (!string.IsNullOrEmpty(groupid))
                {
                    searchDic["groupid"] = groupid;
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";
            if (!string.IsNullOrEmpty(groupid))
            {
                searchDic["groupid"] = groupid;
            }
            // Replaces any earlier Session entry, dropping a previously saved page number.
            Session[pageCode] = searchDic;
            BindData();
        }



        public void BindData()
        {
            int curPageIndex = StringExt.ToInt(searchDic["page"], 1);

            var _default_size = GetPageSize(10);
            Dictionary<string, string> _countStrWhere = new Dictionary<string, string>();
            Dictionary<string, string> _countStrOrderWhere = new Dictionary<string, string>();
            // The group is filtered by its id and the orders by groupid, both read from searchDic,
            // which LoadSearch and InitSearch set to the same groupid.
            if (!string.IsNullOrEmpty(groupid))
            {
                _countStrWhere.Add("groupid", searchDic["groupid"]);
                _countStrOrderWhere.Add("id", searchDic["groupid"]);
            }
            else
            {
                // Without a group id no group and no order is loaded.
                _countStrWhere.Add("groupid", Guid.Empty.ToString());
                _countStrOrderWhere.Add("id", Guid.Empty.ToString());
            }
            // Reads the newest of at most ten matching groups and uses only the first.
            var orderGroupPageList = new OrderGroupService().Page(1, 10, _countStrOrderWhere, " order by createTime desc");
            orderGroup = orderGroupPageList.Items.FirstOrDefault() ?? orderGroup;
            var orderPageList = new OrderService().Page(curPageIndex, _default_size, _countStrWhere, " order by createTime desc", "");
            orderList = orderPageList.Items;
            if (orderList.Any())
            {
                var statusNotZeroCount = 0;
                var finishOrCancelCount = 0;
                foreach (var orderItem in orderList)
                {
                    // Counts orders past 未处理 or cancelled; when every loaded order counts, none
                    // can be pushed, so the push button is disabled.
                    if (orderItem.status > (int)Content.Enum.OrderStatus.未处理||orderItem.cancelStatus!=(int)Content.Enum.OrderCancelStatus.未取消)
                    {
                        statusNotZeroCount++;
                    }
                    // Counts orders past 已确认 or cancelled, e.g. three orders with two past 已确认 and
                    // one cancelled give 3 == Count, which disables cancel and pay and marks the
                    // group.
                    if (orderItem.status > (int)Content.Enum.OrderStatus.已确认 || orderItem.cancelStatus != (int)Content.Enum.OrderCancelStatus.未取消)
                    {
                        finishOrCancelCount++;
                    }
                }
                if (statusNotZeroCount == orderList.Count)
                {
                    btnPushOrder.Enabled = false;
                    btnPushOrder.BackColor = Color.Gray;
                }
                if (finishOrCancelCount == orderList.Count)
                {
                    btnCancelOrder.Enabled = false;
                    btnCancelOrder.BackColor = Color.Gray;

                    btnIsPayOrder.Enabled = false;
                    btnIsPayOrder.BackColor = Color.Gray;
                    //订单全部处理完毕，改变当前订单包装订单状态

                    if (!orderGroup.status.Equals(2))
                    {
                        orderGroup.status = 2;
                        orderGroupPageList.Items[0].status = 2;
                        new OrderGroupService().Save(orderGroupPageList.Items[0]);
                    }

                }
            }
            // A paid group keeps the pay button disabled whatever state its orders are in.
            if (orderGroup.isPay)
            {
                btnIsPayOrder.Text = "客户已支付";
                btnIsPayOrder.Enabled = false;
                btnIsPayOrder.BackColor = Color.Gray;
            }

            // "__id__" is passed as the page argument and the group id as the second, so pager
            // links keep the group.
            string pageUrl = Utils.CombUrlTxt("cargrouporder_edit.aspx", "page={0}&groupId={1}", "__id__", orderGroup.id.ToString());
            PageContent.InnerHtml = Utils.OutPageList(_default_size, curPageIndex, orderPageList.TotalItems, pageUrl);
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }


        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
        }
        //获取分页数
        private int GetPageSize(int _default_size)
        {
            int _cookiepagesize;
            // A positive cookie value wins, e.g. "20" gives 20; "0", a negative number or
            // non-numeric text falls back to the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookiepagesize))
            {
                if (_cookiepagesize > 0)
                {
                    return _cookiepagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// 推送订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPushOrder_Click(object sender, EventArgs e)
        {
            // Page_Load skips InitSearch on postback, so the saved page is loaded here before
            // looping.
            InitSearch();
            if (!orderList.Any())
            {
                JscriptMsg("没有可用于推送的订单");
            }
            else
            {
                //推送
                var pushType = (int)PushType.拼车推送;
                foreach (var orderItem in orderList)
                {
                 
                    // Only unhandled, uncancelled car-group orders are pushed, each with
                    // PushType.拼车推送.
                    if (orderItem.status == (int)Content.Enum.OrderStatus.未处理 && orderItem.cancelStatus == (int)Content.Enum.OrderCancelStatus.未取消&&orderItem.isCarGroupOrder==(int)CarGroupOrderEnum.拼车订单)
                    {
                        new OrderService().PushOrderMsgByDistance(orderItem.yhId,orderItem.orderNo,pushType);
                        groupid = orderItem.GroupId.ToString();
                        _pushCount++;
                    }
                }
                // No message is shown when no loaded order was eligible.
                if (_pushCount >0)
                {
                    JscriptMsg($"订单已推送");
                }
            }
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancelOrder_Click(object sender, EventArgs e)
        {
            // Reloads the saved page, as the push handler does.
            InitSearch();
            if (!orderList.Any())
            {
                JscriptMsg("没有可用于取消的订单");
            }
            else
            {
                var cancelCount = 0;
                foreach (var orderItem in orderList)
                {
                    // Uses the same eligibility as pushing, so orders already handled or cancelled
                    // are left alone.
                    if (orderItem.status == (int)Content.Enum.OrderStatus.未处理 && orderItem.cancelStatus == (int)Content.Enum.OrderCancelStatus.未取消&&orderItem.isCarGroupOrder == (int)CarGroupOrderEnum.拼车订单)
                    {
                        uuid = orderItem.yhId;
                        new OrderService().CancelOrder(uuid, orderItem.orderNo,null);
                        cancelCount++;
                    }
                }
                // The group gets status 2, the value BindData sets when all loaded orders are done
                // or cancelled, only if at least one order was cancelled here.
                if (cancelCount > 0)
                {
                    //取消拼车订单
                    orderGroup.status = 2;
                    new OrderGroupService().Save(orderGroup);
                    JscriptMsg($"订单已取消");
                }
            }
        }
        /// <summary>
        /// 支付订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnIsPayOrder_Click(object sender, EventArgs e)
        {
            // Without a group id nothing is loaded and orderGroup stays the object created with
            // the page.
            if (!string.IsNullOrEmpty(groupid))
            {
                LoadSearch();
            }
            if (orderGroup != null)
            {
                // Needs a loaded group id and a non-empty trimmed remark; otherwise nothing is
                // saved and no message is shown.
                if (!Guid.Empty.Equals(orderGroup.id) && !string.IsNullOrEmpty(IsPayOrderRemorks.Text.Trim()))
                {
                    orderGroup.isPay = true;
                    orderGroup.payRemorks = IsPayOrderRemorks.Text.Trim();
                    
                    new OrderGroupService().Save(orderGroup);

                    JscriptMsg($"已完成支付");
                }
            }
        }
    }
}
