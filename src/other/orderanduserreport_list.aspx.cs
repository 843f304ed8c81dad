/*
 * Builds an admin dashboard of order and user statistics and exposes every chart dataset as JSON
 * text in public fields. On a first load the date filters come back from session state, or are
 * captured from the empty form and saved; the search buttons capture them again. Either path ends
 * in DoCharts, which fills every chart field through the order and user report services. It then
 * computes headline figures with period-over-period percentages. The chart methods read the shared
 * searchDic, so it must be filled before DoCharts runs.
 */
using RENVENIX.Common;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other
{
    public partial class orderanduserreport_list : ManagePage
    {
        /// <summary>
        /// Each JSON field below is set by a chart method through JavaScriptSerializer and stays
        /// null until DoCharts runs.
        /// </summary>
        public string totalOrderArray = null;
        public string finishOrderArray = null;
        public string userRegisterIOSArray = null;
        public string userRegisterAndroidArray = null;
        public string topFiveAreaByOrder = null;
        public string everyAvgIOSExpendArray = null;
        public string everyAvgAndroidExpendArray = null;
        public string jinBeiCarCountArray = null;
        public string mianBaoCarCountArray = null;
        public string xiangHuoCarCountArray = null;
        public string topFiveAreaByCarArray = null;
        /// <summary>
        /// The headline figures are set by BasicInformationDisplay, and each matching *Growth
        /// string comes from GetAcpReportDataGrowthOrDecrease.
        /// </summary>
        public int basicOrderCount = 0;

        public decimal basicOrderIncome = 0.0M;
        public int basicRegisterUserCount = 0;
        public int basicRegisterDriverCount = 0;
        public decimal basicJinBeiAvgExpend = 0;
        public decimal basicXianMianAvgExpend = 0;
        public decimal basicXiangHuoAvgExpend = 0;
        public string basicOrderCountGrowth = null;
        public string basicIncomeLastGrowth = null;
        public string basicRegisterDriverGrowth = null;
        public string basicRegisterUserGrowth = null;
        public string basicJinBeiAvgExpendGrowth = null;
        public string basicXianMianAvgExpendGrowth = null;
        public string basicXiangHuoAvgExpendGrowth = null;
        
        public string everyMonthIOSRegisterUserArray = null;
        public string everyMonthAndroidRegisterUserArray = null;
        public int sumAndroidRegisterUserCount = 0;
        public int sumIOSRegisterUserCount = 0;
        public string topTenAreaByFinishedOrdersArray = null;

        public string pageCode = "orderanduserreport_list";
        /// <summary>
        /// Holds the filter keys "star", "end", "usertype", "orderstar" and "orderend". The same
        /// instance is stored in Session under pageCode, so a later request gets it back.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        /// <summary>
        /// With no saved session entry, the current textbox values, which are empty on a fresh GET,
        /// are saved. Otherwise the saved dates are copied back into the textboxes. The saved
        /// "usertype" is not copied back to the dropdown, and RegisterStatisticsChart reads
        /// ddlUserType directly.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearchs();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                if (searchDic.ContainsKey("orderstar"))
                {
                    txtOrderStar.Text = searchDic["orderstar"];
                }
                if (searchDic.ContainsKey("orderend"))
                {
                    txtOrderEnd.Text = searchDic["orderend"];
                }
                DoCharts();
            }
        }
        /// <summary>
        /// Overwrites every key from the form, so a cleared textbox stores an empty string, which
        /// the chart methods treat as no bound.
        /// </summary>
        private void LoadSearchs()
        {
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["usertype"] = ddlUserType.SelectedValue;
            searchDic["orderstar"] = txtOrderStar.Text;
            searchDic["orderend"] = txtOrderEnd.Text;
            Session[pageCode] = searchDic;
            DoCharts();
        }
        /// <summary>
        /// Runs every report query on each search or first load; the three groups write separate
        /// fields.
        /// </summary>
        public void DoCharts()
        {
            OrderCharts();
            UserCharts();
            BasicInformationDisplay();
        }
        public void OrderCharts()
        {
            OrderStatisticsChart();
            TopFiveAreaChart();
            EveryMonthAvgChart();
            TopTenAreaFinishedOrderChart();
        }
        public void UserCharts()
        {
            RegisterStatisticsChart();
            TopFiveCarAreaDistrctChart();
            EveryMonthRegisterUserChart();
        }

        /// <summary>
        /// Splits the user date filters into year, month and day strings. An empty value adds no
        /// keys. Text that fails to parse leaves DateTime.MinValue, so year 1, month 1 and day 1
        /// are sent.
        /// </summary>
        private void RegisterStatisticsChart()
        {
            Dictionary<string, string> searchParameter = new Dictionary<string, string>();
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                searchParameter.Add("yeardatestar", star.Year.ToString());
                searchParameter.Add("monthdatestar", star.Month.ToString());
                searchParameter.Add("daydatestar", star.Day.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                searchParameter.Add("yeardateend", end.Year.ToString());
                searchParameter.Add("monthdateend", end.Month.ToString());
                searchParameter.Add("daydateend", end.Day.ToString());
            }
            //安卓
            List<DifferentTimePeriods> userMoreInfoAndroid = new UserReportDataInfoService().GetDifferTimeUserDataInfo(searchParameter, StringExt.ToInt(ddlUserType.SelectedValue), 2);
            //ios
            List<DifferentTimePeriods> userMoreInfoIOS = new UserReportDataInfoService().GetDifferTimeUserDataInfo(searchParameter, StringExt.ToInt(ddlUserType.SelectedValue), 3);
            // Above, the Android list is fetched with platform code 2 and the iOS list with 3,
            // both filtered by the dropdown's user type.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            userRegisterIOSArray = serializer.Serialize(userMoreInfoIOS);
            userRegisterAndroidArray = serializer.Serialize(userMoreInfoAndroid);
        }
        /// <summary>
        /// Splits dates the same way as RegisterStatisticsChart but reads the separate "orderstar"
        /// and "orderend" filters, so the order charts and user charts take independent ranges.
        /// </summary>
        private void OrderStatisticsChart()
        {
            Dictionary<string, string> searchParameter = new Dictionary<string, string>();
            if (searchDic.ContainsKey("orderstar") && !string.IsNullOrEmpty(searchDic["orderstar"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["orderstar"], out star);
                searchParameter.Add("yeardatestar", star.Year.ToString());
                searchParameter.Add("monthdatestar", star.Month.ToString());
                searchParameter.Add("daydatestar", star.Day.ToString());
            }
            if (searchDic.ContainsKey("orderend") && !string.IsNullOrEmpty(searchDic["orderend"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["orderend"], out end);
                searchParameter.Add("yeardateend", end.Year.ToString());
                searchParameter.Add("monthdateend", end.Month.ToString());
                searchParameter.Add("daydateend", end.Day.ToString());
            }
            // The second argument 0 fills the total-order series and 1 fills the finished-order
            // series; both use the same date keys.
            List<DifferentTimePeriods> totalOrdertMoreInfos = new OrderReportDataInfoService().GetDifferTimeOrderDataInfo(searchParameter, 0);
            List<DifferentTimePeriods> finishOrderMoreInfo = new OrderReportDataInfoService().GetDifferTimeOrderDataInfo(searchParameter, 1);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            totalOrderArray = serializer.Serialize(totalOrdertMoreInfos);
            finishOrderArray = serializer.Serialize(finishOrderMoreInfo);
        }
        private void TopFiveAreaChart()
        {
            // Takes no filter, so this ranking ignores both date ranges.
            List<RegionalRanking> topFivearea = new OrderReportDataInfoService().GetTopAreaRegionalInfo();            
            JavaScriptSerializer seralizer = new JavaScriptSerializer();
            topFiveAreaByOrder = seralizer.Serialize(topFivearea);
        }


        public void TopTenAreaFinishedOrderChart()
        {
            // Also unfiltered; the result is stored in topTenAreaByFinishedOrdersArray.
            List<RegionalRanking> topFivearea = new OrderReportDataInfoService().GetTopAreaFinishedOrderInfo();
            JavaScriptSerializer seralizer = new JavaScriptSerializer();
            topTenAreaByFinishedOrdersArray = seralizer.Serialize(topFivearea);
        }
        private void EveryMonthAvgChart()
        {
            // Platform code 3 feeds the iOS field and 2 feeds the Android field.
            List<AvgExpend> everyMoneyIOS = new OrderReportDataInfoService().GetAverageConsumption(3);
            List<AvgExpend> everyMoneyAndroid = new OrderReportDataInfoService().GetAverageConsumption(2);
            JavaScriptSerializer seralizer = new JavaScriptSerializer();
            everyAvgIOSExpendArray = seralizer.Serialize(everyMoneyIOS);
            everyAvgAndroidExpendArray = seralizer.Serialize(everyMoneyAndroid);
        }

        private void EveryMonthRegisterUserChart()
        {
            List<EveryMonthRegister> everyMonthRegisterUserIos = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList(3);
            List<EveryMonthRegister> everyMonthRegisterUserAndroid = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList(2);
            // The per-platform totals are plain ints, kept next to the monthly JSON series.
            sumAndroidRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount(2);
            sumIOSRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount(3);
            JavaScriptSerializer seralizer = new JavaScriptSerializer();
            everyMonthAndroidRegisterUserArray = seralizer.Serialize(everyMonthRegisterUserAndroid);
            everyMonthIOSRegisterUserArray = seralizer.Serialize(everyMonthRegisterUserIos);
        }

        /// <summary>
        /// Produces three parallel JSON arrays aligned with the ranked cities: position i in each
        /// array is the count of that car type in city i. Counts are stored as strings, so the JSON
        /// holds values like "5" rather than numbers.
        /// </summary>
        private void TopFiveCarAreaDistrctChart()
        {
            JavaScriptSerializer seralizer = new JavaScriptSerializer();            
            List<DistributionDriverRanking> topFiveAreas = new UserReportDataInfoService().GetTopAreaRegionalInfo();
            topFiveAreaByCarArray = seralizer.Serialize(topFiveAreas);
            List<string> jinBeiCarSource = new List<string>();
            List<string> mianBaoCarSource = new List<string>();
            List<string> xiangHuoCarSource = new List<string>();
            int num = 0;
            foreach (var item in topFiveAreas)
            {
                // Makes one service call per ranked city.
                List<DistributionCarCount> carTypeInfos = new UserReportDataInfoService().GetTopAreaValueInfo(item.city);
                num++;
                foreach (var carTypeItem in carTypeInfos)
                {
                    // Code 1 goes to the mianBao list, 2 to jinBei and 3 to xiangHuo; any other
                    // code is ignored.
                    switch (carTypeItem.carType)
                    {
                        case 1:
                            mianBaoCarSource.Add(carTypeItem.numberOfCarTypeCount.ToString());
                            break; 
                        case 2:
                            jinBeiCarSource.Add(carTypeItem.numberOfCarTypeCount.ToString());
                            break;
                        case 3:
                            xiangHuoCarSource.Add(carTypeItem.numberOfCarTypeCount.ToString());
                            break;
                        default:
                            break;
                    }
                }
                // A list still shorter than num got no entry for this city and is padded with "0"
                // to keep the positions aligned. Example: if the second city returns only type 1
                // with count 4, mianBao gains "4" while jinBei and xiangHuo each gain "0", leaving
                // all three at length 2.
                if(num!=0)
                {
                    if (mianBaoCarSource.Count < num)
                    {
                        mianBaoCarSource.Add(0.ToString());
                    }
                    if (jinBeiCarSource.Count < num)
                    {
                        jinBeiCarSource.Add(0.ToString());
                    }
                    if (xiangHuoCarSource.Count < num)
                        xiangHuoCarSource.Add(0.ToString());
                }
                else
                {
                    mianBaoCarSource.Add(0.ToString());
                    jinBeiCarSource.Add(0.ToString());
                    xiangHuoCarSource.Add(0.ToString());
                }
               
            }
            jinBeiCarCountArray = seralizer.Serialize(jinBeiCarSource);
            mianBaoCarCountArray = seralizer.Serialize(mianBaoCarSource);
            xiangHuoCarCountArray = seralizer.Serialize(xiangHuoCarSource);
        }
        /// <summary>
        /// These figures use fixed windows measured from now and ignore the search filters.
        /// </summary>
        private void BasicInformationDisplay()
        {
            orderBasicDataDisplay();
            userBasicDataDisplay();
            everyCarAvgExpend();
        }
        private void orderBasicDataDisplay()
        {
            Dictionary<string, string> searchParameterLast = new Dictionary<string, string>();
            Dictionary<string, string> searchParameterNow = new Dictionary<string, string>();
            DateTime date;
            // Round-trips the current time through its string form, which drops fractional
            // seconds; only the date parts are used afterwards.
            DateTime.TryParse(DateTime.Now.ToString(), out date);
            // searchParameterLast holds the current window, from 29 days ago to today.
            searchParameterLast.Add("yeardateend", (date.Year).ToString());
            searchParameterLast.Add("monthdateend", date.Month.ToString());
            searchParameterLast.Add("daydateend", date.Day.ToString());
            DateTime dateLastMin;
            DateTime.TryParse(date.AddDays(-29).ToString(), out dateLastMin);
            searchParameterLast.Add("yeardatestar", dateLastMin.Year.ToString());
            searchParameterLast.Add("monthdatestar", dateLastMin.Month.ToString());
            searchParameterLast.Add("daydatestar", dateLastMin.Day.ToString());
            // searchParameterNow holds the earlier window, from 30 days before dateLastMin to
            // dateLastMin, so it ends on the day the current window starts. Example: if today is
            // day 60, the current window runs from day 31 to day 60 and the earlier one from day 1
            // to day 31.
            searchParameterNow.Add("yeardateend",dateLastMin.Year.ToString());
            searchParameterNow.Add("monthdateend", dateLastMin.Month.ToString());
            searchParameterNow.Add("daydateend", dateLastMin.Day.ToString());
            DateTime nowMin;
            DateTime.TryParse(dateLastMin.AddDays(-30).ToString(), out nowMin);
            searchParameterNow.Add("yeardatestar", nowMin.Year.ToString());
            searchParameterNow.Add("monthdatestar", nowMin.Month.ToString());
            searchParameterNow.Add("daydatestar", nowMin.Day.ToString());

            // This earlier-window result becomes the comparison baseline.
            List<OrderBasicData> lastOrderMoney = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(searchParameterNow);

            List<OrderBasicData> orderMoney = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(searchParameterLast);
            // When several items come back, the last one wins; an empty list leaves the figures at
            // zero.
            foreach (var item in orderMoney)
            {
                basicOrderCount = item.totalFinishOrderCount;
                basicOrderIncome = item.totalOrderAmount;
            }
            int lastOrderCount = 0;
            decimal lastOrderMoneySum = 0.0M;
            foreach (var item in lastOrderMoney)
            {
                lastOrderCount = item.totalFinishOrderCount;
                lastOrderMoneySum = item.totalOrderAmount;
            }
            // The int counts convert implicitly to the decimal parameters.
            basicOrderCountGrowth=GetAcpReportDataGrowthOrDecrease(basicOrderCount, lastOrderCount);
            basicIncomeLastGrowth = GetAcpReportDataGrowthOrDecrease(basicOrderIncome, lastOrderMoneySum);
        }
        /// <summary>
        /// Compares today's registrations with yesterday's for user types 1 and 2. The locals
        /// shadow the fields, so this. marks today's values in the fields, while the locals hold
        /// yesterday's.
        /// </summary>
        private void userBasicDataDisplay()
        {
            DateTime timeNow;
            DateTime.TryParse(DateTime.Now.ToString(), out timeNow);
            DateTime lastTimeNow;
            DateTime.TryParse((DateTime.Now.AddDays(-1)).ToString(), out lastTimeNow);
            this.basicRegisterUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(1, timeNow.Day, timeNow.Month, timeNow.Year);
            this.basicRegisterDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(2, timeNow.Day, timeNow.Month, timeNow.Year);
            int basicRegisterUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(1, lastTimeNow.Day, lastTimeNow.Month, lastTimeNow.Year);
            int basicRegisterDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(2, lastTimeNow.Day, lastTimeNow.Month, lastTimeNow.Year);
            basicRegisterUserGrowth = GetAcpReportDataGrowthOrDecrease(this.basicRegisterUserCount, basicRegisterUserCount);
            basicRegisterDriverGrowth = GetAcpReportDataGrowthOrDecrease(this.basicRegisterDriverCount, basicRegisterDriverCount);
        }
        /// <summary>
        /// Compares each car type's average spend in the current calendar year with the previous
        /// year. Codes 2, 1 and 3 feed the jinBei, xianMian and xiangHuo fields respectively.
        /// </summary>
        private void everyCarAvgExpend()
        {
            DateTime timeNow;
            DateTime.TryParse(DateTime.Now.ToString(), out timeNow);
            DateTime lastTimeNow;
            DateTime.TryParse((DateTime.Now.AddYears(-1)).ToString(), out lastTimeNow);
            basicJinBeiAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(2, timeNow.Year);
            basicXianMianAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(1, timeNow.Year);
            basicXiangHuoAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(3, timeNow.Year);
            decimal lastYearJinbeiAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(2, lastTimeNow.Year);
            decimal lastYearXianMianAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(1, lastTimeNow.Year);
            decimal lastYearXiangHuoAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(3, lastTimeNow.Year);
            basicJinBeiAvgExpendGrowth=GetAcpReportDataGrowthOrDecrease(basicJinBeiAvgExpend, lastYearJinbeiAvgExpend);
            basicXianMianAvgExpendGrowth=GetAcpReportDataGrowthOrDecrease(basicXianMianAvgExpend, lastYearXianMianAvgExpend);
            basicXiangHuoAvgExpendGrowth=GetAcpReportDataGrowthOrDecrease(basicXiangHuoAvgExpend, lastYearXiangHuoAvgExpend);

        }
        /// <summary>
        /// Both buttons capture all five filters again, so either search refreshes both date ranges
        /// and every chart.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();
        }
        protected void btnOrderSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();
        }
        /// <summary>
        /// Computes the percentage change from lastData to newData, formatted to two decimals with
        /// a growth or decline suffix. Example: new 120 and last 100 gives (20/100)*100, shown as
        /// "20.00" with the growth suffix. New 80 gives "-20.00" with the decline suffix, and the
        /// format keeps the minus sign.
        /// </summary>
        public string  GetAcpReportDataGrowthOrDecrease(decimal newData, decimal lastData)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one. Any
            // lastData from -0.5 to 0.5 therefore returns the fixed "+0%" text whatever newData
            // is, and no division by zero occurs.
            if(Convert.ToInt32(lastData)==0)
            {
                return "+0%环比增长";
            }
            decimal accrual = ((newData - lastData) / lastData) * 100;
            if (accrual < 0)
            {
                return accrual.ToString("#0.00") + "%环比下降";
            }
            return accrual.ToString("#0.00") + "%环比增长";
        }
    }
}
