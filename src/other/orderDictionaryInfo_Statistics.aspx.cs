/*
 * Builds chart data for an order statistics admin page. Each chart method reads the start and end
 * dates from txtStar and txtEnd, loads orders (or order analysis rows) in that range through a
 * service, buckets them by day, month, year or province, and writes the results as JSON strings
 * into public fields. The markup reads those fields, so a chart method must run before the page
 * renders for its fields to hold anything but empty strings. The day, month and year methods all
 * write the same six series fields, so whichever runs last decides what they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other
{
    public partial class orderDictionaryInfo_Statistics : ManagePage
    {
        /// <summary>
        /// JSON array of bucket labels. Each strOn…Count field below holds a parallel JSON array of
        /// counts, stored as strings, with one entry per label in the same order.
        /// </summary>
        public string strDate = "";
        public string strOnTotalOrderCount = "";
        public string strOnWorkOrderCount = "";
        public string strOnFinishedOrderCount = "";
        public string strOnCancelOrderCount = "";
        public string strOnCommentOrderCount = "";


        /// <summary>
        /// Filled only by DayOrderDictionaryChart: the dictionary values sorted by type, the total
        /// analysis row count, and per-day counts of type 1 and type 2 rows.
        /// </summary>
        public string orderDictionaryData = "";
        public string orderAnalysisCountDataCount = "";
        public string orderDictionaryCancelCount = "";
        public string orderDictionaryCommentCount = "";
        /// <summary>
        /// Per-province JSON lists from getData for grType 3, 2 and 1 respectively; each entry is
        /// an object with name and value.
        /// </summary>
        public string xianghuoOrderData = "";
        public string jingbeiOrderData = "";
        public string mianbaoOrderData = "";

        public string strOnAmount = "";
        public string strOffAmount = "";
        public string strWithAmount = "";
        public string strPlatAmount = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }

        private void DayOrderLocationChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;
            // Text that does not parse as a date makes Convert.ToDateTime throw a FormatException,
            // and the same happens for an empty box; the raw start text is passed to the service
            // as typed.
            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<Order> orders = new OrderService().GetListByDate(star, _endString);

            // grType 1, 2 and 3 feed the mianbao, jingbei and xianghuo fields. getData filters the
            // same fetched list for each, so the service is queried once.
            this.mianbaoOrderData = getData(orders, 1).ToJson();
            this.jingbeiOrderData = getData(orders, 2).ToJson();
            this.xianghuoOrderData = getData(orders, 3).ToJson();
        }
        /// <summary>
        /// Turns the orders of one grType into a list of province name/value entries sorted by
        /// ascending count, with the count kept as a decimal string.
        /// </summary>
        private List<Dictionary<string, string>> getData(List<Order> orderList, int type)
        {
            List<Dictionary<string, string>> resultList = new List<Dictionary<string, string>>();
            var cityService = new CityService();
            // Orders are grouped by areaName as a city name. The ascending sort here only sets
            // which city is visited first, because the finished list is sorted again on return.
            var data = orderList.Where(xdata => xdata.grType == type).GroupBy(xdata => xdata.areaName); var data1 = data.OrderBy(xdataAreaGroup => xdataAreaGroup.Count());
            foreach (var item in data1)
            {
                // The city name is mapped to its province and "省" is dropped from the name. A city
                // with no province, or a province with an empty name, is skipped by the check
                // below. Two cities in one province add their counts into one entry under that name.
                string areaName = cityService.GetProvinceByCityName(item.Key)?.name.Replace("省", "");
                var existing = string.IsNullOrEmpty(areaName) ? null : resultList.FirstOrDefault(d => d["name"] == areaName);
                if (existing != null)
                {
                    // value is held as a string, so it is parsed, added to and written back; for
                    // example, an entry at 3 plus a city group of 5 becomes 8.
                    existing["value"] = (int.Parse(existing["value"]) + item.Count()).ToString();
                }
                else if (!string.IsNullOrEmpty(areaName))
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("name", areaName);
                    dic.Add("value", item.Count().ToString());
                    resultList.Add(dic);
                }

            }
            // Parsing before sorting puts 12 after 9, where a plain string sort would put "12"
            // before "9".
            return resultList.OrderBy(d => int.Parse(d["value"])).ToList();
        }
        /// <summary>
        /// Fills the three province fields with one fixed entry each, in the same name/value shape
        /// getData produces, without reading any orders.
        /// </summary>
        void test()
        {
            List<Dictionary<string, string>> xianghuoDATA = new List<Dictionary<string, string>>();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("name", "北京");
            dic.Add("value", "104");
            xianghuoDATA.Add(dic);
            xianghuoOrderData = xianghuoDATA.ToJson();

            List<Dictionary<string, string>> jingbeiDATA = new List<Dictionary<string, string>>();
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            dic2.Add("name", "上海");
            dic2.Add("value", "374");
            jingbeiDATA.Add(dic2);
            jingbeiOrderData = jingbeiDATA.ToJson();
            List<Dictionary<string, string>> mianbaoDATA = new List<Dictionary<string, string>>();
            Dictionary<string, string> dic3 = new Dictionary<string, string>();
            dic3.Add("name", "广东");
            dic3.Add("value", "8741");
            mianbaoDATA.Add(dic3);
            mianbaoOrderData = mianbaoDATA.ToJson();

        }
        /// <summary>
        /// Per-day series over the selected range, computed the same way as DayChart.
        /// </summary>
        public void DateTotalChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;
            //选择的时间范围内每天的订单数
            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<Order> orders = new OrderService().GetListByDate(star, _endString);
            List<string> dateList = new List<string>();
            List<string> OnTotalOrderCountList = new List<string>();
            List<string> OnWorkOrderCountList = new List<string>();
            List<string> OnFinishedOrderCountList = new List<string>();
            List<string> OnCancelOrderCountList = new List<string>();
            List<string> OnCommentOrderCountList = new List<string>();
            // One bucket per calendar day from start to end inclusive, so a start and end two days
            // apart give three entries; an end before the start gives empty arrays.
            while (_end.Date >= _star.Date)
            {
                // currentDays is lazy and its lambda reads _star, so every Count below must run
                // before _star advances; moving them after the increment would count the next day.
                var currentDays = orders.Where(m => m.createTime.Date == _star.Date);
                int _OnTotalOrderCountToday = currentDays.Count();
                // Buckets overlap and do not sum to the total. A cancelled order counts as
                // cancelled and may also count as commented, and an uncancelled order with status
                // outside 2 to 8 counts only in the total.
                int _OnWorkOrderCountToday = currentDays.Where(m => m.status > 1 && m.status <= 7 && m.cancelStatus == 0).Count();
                int _OnFinishedOrderCountToday = currentDays.Where(m => m.status == 8 && m.cancelStatus == 0).Count();
                int _OnCancelOrderCountToday = currentDays.Where(m => m.cancelStatus != 0).Count();
                int _OnCommentOrderCountToday = currentDays.Where(m => m.evaluateID != Guid.Empty).Count();
                dateList.Add(_star.ToString("MM-dd"));
                // .Date drops any time of day typed into the start box, so later buckets start at
                // midnight; the comparison above already ignores the time.
                _star = _star.Date.AddDays(1);
                OnTotalOrderCountList.Add(_OnTotalOrderCountToday.ToString());
                OnWorkOrderCountList.Add(_OnWorkOrderCountToday.ToString());
                OnFinishedOrderCountList.Add(_OnFinishedOrderCountToday.ToString());
                OnCancelOrderCountList.Add(_OnCancelOrderCountToday.ToString());
                OnCommentOrderCountList.Add(_OnCommentOrderCountToday.ToString());
            }
            strDate = dateList.ToJson();
            strOnTotalOrderCount = OnTotalOrderCountList.ToJson();
            strOnWorkOrderCount = OnWorkOrderCountList.ToJson();
            strOnFinishedOrderCount = OnFinishedOrderCountList.ToJson();
            strOnCancelOrderCount = OnCancelOrderCountList.ToJson();
            strOnCommentOrderCount = OnCommentOrderCountList.ToJson();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Delegates to DayChart, so it fills the same six fields with per-day series.
        /// </summary>
        public void DateChart()
        {
            DayChart();
        }

        /// <summary>
        /// Fills strDate with MM-dd labels and the five count fields with per-day counts; only
        /// orders that GetListByDate returns for the start through the end plus one day are
        /// counted.
        /// </summary>
        public void DayChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;
            //选择的时间范围内每天的订单数
            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<Order> orders = new OrderService().GetListByDate(star, _endString);
            List<string> dateList = new List<string>();
            List<string> OnTotalOrderCountList = new List<string>();
            List<string> OnWorkOrderCountList = new List<string>();
            List<string> OnFinishedOrderCountList = new List<string>();
            List<string> OnCancelOrderCountList = new List<string>();
            List<string> OnCommentOrderCountList = new List<string>();
            while (_end.Date >= _star.Date)
            {
                // As in DateTotalChart, the counts must be taken before _star moves on, because
                // the query reads _star at the moment it is counted.
                var currentDays = orders.Where(m => m.createTime.Date == _star.Date);
                int _OnTotalOrderCountToday = currentDays.Count();
                int _OnWorkOrderCountToday = currentDays.Where(m => m.status > 1 && m.status <= 7 && m.cancelStatus == 0).Count();
                int _OnFinishedOrderCountToday = currentDays.Where(m => m.status == 8 && m.cancelStatus == 0).Count();
                int _OnCancelOrderCountToday = currentDays.Where(m => m.cancelStatus != 0).Count();
                int _OnCommentOrderCountToday = currentDays.Where(m => m.evaluateID != Guid.Empty).Count();
                dateList.Add(_star.ToString("MM-dd"));
                _star = _star.Date.AddDays(1);
                OnTotalOrderCountList.Add(_OnTotalOrderCountToday.ToString());
                OnWorkOrderCountList.Add(_OnWorkOrderCountToday.ToString());
                OnFinishedOrderCountList.Add(_OnFinishedOrderCountToday.ToString());
                OnCancelOrderCountList.Add(_OnCancelOrderCountToday.ToString());
                OnCommentOrderCountList.Add(_OnCommentOrderCountToday.ToString());
            }
            strDate = dateList.ToJson();
            strOnTotalOrderCount = OnTotalOrderCountList.ToJson();
            strOnWorkOrderCount = OnWorkOrderCountList.ToJson();
            strOnFinishedOrderCount = OnFinishedOrderCountList.ToJson();
            strOnCancelOrderCount = OnCancelOrderCountList.ToJson();
            strOnCommentOrderCount = OnCommentOrderCountList.ToJson();
        }

        /// <summary>
        /// Per-month series labelled yyyy年MM月; each bucket counts orders whose createTime falls in
        /// that calendar month.
        /// </summary>
        public void MonthChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;

            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<Order> orders = new OrderService().GetListByDate(star, _endString);
            List<string> dateList = new List<string>();
            List<string> OnTotalOrderCountList = new List<string>();
            List<string> OnWorkOrderCountList = new List<string>();
            List<string> OnFinishedOrderCountList = new List<string>();
            List<string> OnCancelOrderCountList = new List<string>();
            List<string> OnCommentOrderCountList = new List<string>();
            // Year*12+Month turns a date into a single month index, so the loop crosses year
            // boundaries. For example, month 11 of year Y is Y*12+11 and month 2 of year Y+1 is
            // Y*12+14, giving four buckets.
            while (_end.Year * 12 + _end.Month >= _star.Year * 12 + _star.Month)
            {
                // Orders are fetched only from the start day through the end day, so the first and
                // last months count only the part of the month inside the range.
                var currentDays = orders.Where(m => m.createTime.Year == _star.Year && m.createTime.Month == _star.Month);
                int _OnTotalOrderCountToday = currentDays.Count();
                int _OnWorkOrderCountToday = currentDays.Where(m => m.status > 1 && m.status <= 7 && m.cancelStatus == 0).Count();
                int _OnFinishedOrderCountToday = currentDays.Where(m => m.status == 8 && m.cancelStatus == 0).Count();
                int _OnCancelOrderCountToday = currentDays.Where(m => m.cancelStatus != 0).Count();
                int _OnCommentOrderCountToday = currentDays.Where(m => m.evaluateID != Guid.Empty).Count();
                dateList.Add(_star.ToString("yyyy年MM月"));
                // AddMonths moves a day such as the 31st back to a shorter month's last day. Only
                // year and month are compared, so this does not change which buckets appear.
                _star = _star.Date.AddMonths(1);
                OnTotalOrderCountList.Add(_OnTotalOrderCountToday.ToString());
                OnWorkOrderCountList.Add(_OnWorkOrderCountToday.ToString());
                OnFinishedOrderCountList.Add(_OnFinishedOrderCountToday.ToString());
                OnCancelOrderCountList.Add(_OnCancelOrderCountToday.ToString());
                OnCommentOrderCountList.Add(_OnCommentOrderCountToday.ToString());
            }
            strDate = dateList.ToJson();
            strOnTotalOrderCount = OnTotalOrderCountList.ToJson();
            strOnWorkOrderCount = OnWorkOrderCountList.ToJson();
            strOnFinishedOrderCount = OnFinishedOrderCountList.ToJson();
            strOnCancelOrderCount = OnCancelOrderCountList.ToJson();
            strOnCommentOrderCount = OnCommentOrderCountList.ToJson();
        }

        /// <summary>
        /// Per-year series labelled yyyy年, with one bucket per calendar year from the start year to
        /// the end year; the first and last years count only days inside the range.
        /// </summary>
        public void YearChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;

            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<Order> orders = new OrderService().GetListByDate(star, _endString);
            List<string> dateList = new List<string>();
            List<string> OnTotalOrderCountList = new List<string>();
            List<string> OnWorkOrderCountList = new List<string>();
            List<string> OnFinishedOrderCountList = new List<string>();
            List<string> OnCancelOrderCountList = new List<string>();
            List<string> OnCommentOrderCountList = new List<string>();
            // The loop compares years only, so a start and end in the same year give a single
            // bucket.
            while (_end.Year >= _star.Year)
            {
                var currentDays = orders.Where(m => m.createTime.Year == _star.Year);
                int _OnTotalOrderCountToday = currentDays.Count();
                int _OnWorkOrderCountToday = currentDays.Where(m => m.status > 1 && m.status <= 7 && m.cancelStatus == 0).Count();
                int _OnFinishedOrderCountToday = currentDays.Where(m => m.status == 8 && m.cancelStatus == 0).Count();
                int _OnCancelOrderCountToday = currentDays.Where(m => m.cancelStatus != 0).Count();
                int _OnCommentOrderCountToday = currentDays.Where(m => m.evaluateID != Guid.Empty).Count();
                dateList.Add(_star.ToString("yyyy年"));
                _star = _star.Date.AddYears(1);
                OnTotalOrderCountList.Add(_OnTotalOrderCountToday.ToString());
                OnWorkOrderCountList.Add(_OnWorkOrderCountToday.ToString());
                OnFinishedOrderCountList.Add(_OnFinishedOrderCountToday.ToString());
                OnCancelOrderCountList.Add(_OnCancelOrderCountToday.ToString());
                OnCommentOrderCountList.Add(_OnCommentOrderCountToday.ToString());
            }
            strDate = dateList.ToJson();
            strOnTotalOrderCount = OnTotalOrderCountList.ToJson();
            strOnWorkOrderCount = OnWorkOrderCountList.ToJson();
            strOnFinishedOrderCount = OnFinishedOrderCountList.ToJson();
            strOnCancelOrderCount = OnCancelOrderCountList.ToJson();
            strOnCommentOrderCount = OnCommentOrderCountList.ToJson();
        }

        /// <summary>
        /// Reads order analysis rows instead of orders and fills the four orderDictionary and
        /// orderAnalysis fields; it does not write strDate or the order count series.
        /// </summary>
        public void DayOrderDictionaryChart()
        {
            var star = txtStar.Text;
            var end = txtEnd.Text;
            //选择的时间范围内每天的订单数
            var _star = Convert.ToDateTime(star);
            DateTime _end = Convert.ToDateTime(end);
            var _endString = _end.AddDays(1).ToString("yyyy-MM-dd");//+1 是为了包含当前时间
            List<OrderInfoAnalysis> orderInfoAnalysises = new OrderInfoAnalysisService().GetOrderInfoAnalysis(star, _endString);
            List<string> dateList = new List<string>();
            List<string> orderDictionaryDataList = new List<string>();
            List<string> orderDictionaryCancelCountList = new List<string>();
            List<string> orderDictionaryCommentCountList = new List<string>();
            IEnumerable<OrderDictionary> orderDictionaryList = new OrderDictionaryService().GetList();
            // Sorting by type fixes the order of the values in orderDictionaryData.
            orderDictionaryList = orderDictionaryList.OrderBy(m => m.type);
            foreach (var item in orderDictionaryList)
            {
                orderDictionaryDataList.Add(item.value);
            }

            while (_end.Date >= _star.Date)
            {
                var current = orderInfoAnalysises.Where(m => m.insertTime.Date == _star.Date);
                // Each day, type 1 rows go to the cancel series and type 2 rows to the comment
                // series; rows of any other type are counted only in the overall total.
                int _orderDictionaryCancelCount = current.Where(m => m.type == 1).Count();
                int _orderDictionaryCommentCount = current.Where(m => m.type == 2).Count();
                // The counts above are taken before the date moves on, because the lazy query
                // reads _star when counted.
                _star = _star.Date.AddDays(1);
                orderDictionaryCancelCountList.Add(_orderDictionaryCancelCount.ToString());
                orderDictionaryCommentCountList.Add(_orderDictionaryCommentCount.ToString());
            }
            orderDictionaryData = orderDictionaryDataList.ToJson();
            orderDictionaryCancelCount = orderDictionaryCancelCountList.ToJson();
            orderDictionaryCommentCount = orderDictionaryCommentCountList.ToJson();
            // The total number of analysis rows across the whole range, serialized from a single
            // integer rather than a list.
            orderAnalysisCountDataCount = orderInfoAnalysises.Count().ToJson();
        }

    }
}
