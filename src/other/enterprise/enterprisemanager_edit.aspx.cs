/*
 * Shows one enterprise, named by the id query value, read-only: its name, its balance and an order
 * total, plus two separately paged lists of recharge records and orders. Page_Load keeps the id in
 * a field on every request, but Show runs only on the first GET. Each pager's link carries the
 * other list's current page, so paging one list leaves the other where it was.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisemanager_edit : ManagePage
    {
        public string id = string.Empty;
        public List<EnterpriseRechargeRecord> recordList = new List<EnterpriseRechargeRecord>();
        public List<Order> orderCostList = new List<Order>();
        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetQueryString("id");
            if (!IsPostBack)
            {
                Show();
            }
        }
        public void Show()
        {

            int _page_index = StringExt.ToInt(DTRequest.GetString("p1"), 1);
            int _page_index2 = StringExt.ToInt(DTRequest.GetString("p2"), 1);
            int _page_size = 10;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Orders are filtered through this dictionary, while the recharge query takes the Guid
            // directly.
            dic.Add("enterprise", id);

            var setting = new EnterpriseSettingService().GetModel(StringExt.ToGuid(id));

            txtName.Text = setting.name;
            txtBalance.Text = setting.balance.ToString();

            txtRecharge.Text = new OrderService().GetSumAmountByEnterprise(StringExt.ToGuid(id)).ToString();

            //引用充值列表
            var recordListCollection = new EnterpriseRechargeRecordService().Page(_page_index, _page_size, StringExt.ToGuid(id));
            recordList = recordListCollection.Items;

            // Here p1 takes the __id__ token and p2 stays fixed, so while the orders are on page
            // 2, every recharge link keeps p2=2.
            string _url = Utils.CombUrlTxt("enterprisemanager_edit.aspx", "id={1}&p1={0}&p2={2}", "__id__", id, _page_index2.ToString());
            pageRecharge.InnerHtml = Utils.OutPageList(_page_size, _page_index, recordListCollection.TotalItems, _url, 8);

            var orderListViewModelCollection = new OrderService().GetListByEnterpriseUserId2(_page_index2, _page_size, dic, " order by createTime desc ");
            orderCostList = orderListViewModelCollection.Items;

            string __url = Utils.CombUrlTxt("enterprisemanager_edit.aspx", "id={1}&p1={2}&p2={0}", "__id__", id, _page_index.ToString());
            pageCost.InnerHtml = Utils.OutPageList(_page_size, _page_index2, orderListViewModelCollection.TotalItems, __url, 8);
        }
    }
}
