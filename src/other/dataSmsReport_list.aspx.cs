/*
 * Builds statistics for an admin report page as numbers, growth labels and strings ready for
 * charts. On the first load, InitSearch either restores the saved date filter from the session
 * under pageCode or reads it from the two date boxes and saves it. Either way it then runs
 * DoCharts. Each search button rebuilds the filter the same way. DoCharts reaches only
 * OrderStatisticsChart, which turns daily order rows into comma-joined series. The other chart and
 * basic-data methods fill their own public fields, most of them with JSON from
 * JavaScriptSerializer. GetAcpReportDataGrowthOrDecrease turns a current value and a previous
 * value into a percentage label.
 */
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;

namespace RENVENIX.Web.admin.other
{
    public partial class dataSmsReport_list : ManagePage
    {
        /// <summary>
        /// The session key under which this page keeps its search dictionary between requests.
        /// </summary>
        public string pageCode = "dataSmsReport_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// These fields are filled as JSON text by the chart methods below, each serializing a list
        /// returned by a report service.
        /// </summary>
        public string totalOrderArray;
        public string finishOrderArray;
        public string userRegisterIOSArray;
        public string userRegisterAndroidArray;
        public string topFiveAreaByOrder;
        public string everyAvgIOSExpendArray;
        public string everyAvgAndroidExpendArray;
        public string jinBeiCarCountArray;
        public string mianBaoCarCountArray;
        public string xiangHuoCarCountArray;
        public string topFiveAreaByCarArray;

        /// <summary>
        /// The basic* values are plain numbers. The matching *Growth strings are labels built by
        /// GetAcpReportDataGrowthOrDecrease, comparing each value with an earlier period.
        /// </summary>
        public int basicOrderCount;
        public decimal basicOrderIncome;
        public int basicRegisterUserCount;
        public int basicRegisterDriverCount;
        public decimal basicJinBeiAvgExpend;
        public decimal basicXianMianAvgExpend;
        public decimal basicXiangHuoAvgExpend;
        public string basicOrderCountGrowth;
        public string basicIncomeLastGrowth;
        public string basicRegisterDriverGrowth;
        public string basicRegisterUserGrowth;
        public string basicJinBeiAvgExpendGrowth;
        public string basicXianMianAvgExpendGrowth;
        public string basicXiangHuoAvgExpendGrowth;
        public string everyMonthIOSRegisterUserArray;
        public string everyMonthAndroidRegisterUserArray;
        public int sumAndroidRegisterUserCount;
        public int sumIOSRegisterUserCount;
        public string topTenAreaByFinishedOrdersArray;
        /// <summary>
        /// Comma-joined series built by OrderStatisticsChart. dayStr quotes each date and the two
        /// count strings don't. They start empty on each new page instance.
        /// </summary>
        public string dayStr = "";
        public string orderAddStr = "";
        public string orderFinishStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }


        private void InitSearch()
        {
            // The first visit in a session stores the dates from the text boxes. Later first loads
            // reuse the stored dictionary and ignore the boxes.
            if (Session[pageCode] == null)
            {
                LoadSearchs();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                DoCharts();
            }
        }

        private void LoadSearchs()
        {

            // The stored dictionary always has both keys, possibly with empty strings.
            // OrderStatisticsChart then treats empty as "use the default".
            searchDic["orderstar"] = txtOrderStar.Text;
            searchDic["orderend"] = txtOrderEnd.Text;

            // The session keeps this page instance's dictionary. Each later LoadSearchs replaces
            // it with a fresh one.
            Session[pageCode] = searchDic;
            DoCharts();
        }



        /// <summary>
        /// 图表
        /// </summary>
        public void DoCharts()
        {
            OrderCharts();
        }



        public void OrderCharts()
        {
            OrderStatisticsChart();
        }
        public void UserCharts()
        {
            TopFiveCarAreaDistrctChart();
            EveryMonthRegisterUserChart();
        }
        /// <summary>
        /// 订单统计图表
        /// </summary>
        private void OrderStatisticsChart()
        {
            Dictionary<string, string> searchDic2 = new Dictionary<string, string>();

            #region  设置统计查询日期
            // The default range is the last 30 days up to now. It is kept for a date that fails
            // to parse.
            DateTime dateStar = DateTime.Now.AddDays(-30);
            DateTime dateEnd = DateTime.Now;
            // A key that is missing or empty keeps the default date. A value that fails to parse
            // also keeps it, but its year, month and day parts are still added.
            if (searchDic.ContainsKey("orderstar") && !string.IsNullOrEmpty(searchDic["orderstar"]))
            {
                DateTime parsedStar;
                if (DateTime.TryParse(searchDic["orderstar"], out parsedStar)) dateStar = parsedStar;
                searchDic2.Add("yeardatestar", dateStar.Year.ToString());
                searchDic2.Add("monthdatestar", dateStar.Month.ToString());
                searchDic2.Add("daydatestar", dateStar.Day.ToString());
            }
            if (searchDic.ContainsKey("orderend") && !string.IsNullOrEmpty(searchDic["orderend"]))
            {
                DateTime parsedEnd;
                if (DateTime.TryParse(searchDic["orderend"], out parsedEnd)) dateEnd = parsedEnd;
                searchDic2.Add("yeardateend", dateEnd.Year.ToString());
                searchDic2.Add("monthdateend", dateEnd.Month.ToString());
                searchDic2.Add("daydateend", dateEnd.Day.ToString());
            }
            #endregion

            // These base totals come from separate services and are set before the daily series is
            // built. Their values don't depend on the chosen date range.
            basicOrderCount = new OrderService().GetTempTelOrderCount();
            
            basicOrderIncome = new UserWorkerService().GetTempWorkerCount();
            basicRegisterUserCount = new UserShipperService().GetTempUserCount(); 
            basicRegisterDriverCount = new UserBusinessService().GetTempDriverCount();

            //获取电话订单及运单数
            List<OrderService.dtOrder> dtOrders = new OrderService().GetListByDt(dateStar.ToShortDateString(), dateEnd.ToShortDateString());
            foreach (var model in dtOrders)
            {//根据日期添加图表值
                // Two rows, for example, give dayStr "'d1','d2'," and orderAddStr "5,9,". The
                // trailing commas are trimmed below.
                dayStr += "'" + model.createdate + "',";
                orderAddStr += model.ordercount.ToString() + ",";
                orderFinishStr += model.finishordercount.ToString() + ",";
            }

            // TrimEnd removes only the final separator. With no rows, all three strings stay
            // empty.
            dayStr = dayStr.TrimEnd(',');
            orderAddStr = orderAddStr.TrimEnd(',');
            orderFinishStr = orderFinishStr.TrimEnd(',');

        }
        /// <summary>
        /// 订单地区排行
        /// </summary>
        private void TopFiveAreaChart()
        {
            List<RegionalRanking> lastListRegionalRanking = new OrderReportDataInfoService().GetTopAreaRegionalInfo();


            JavaScriptSerializer json = new JavaScriptSerializer();
            topFiveAreaByOrder = json.Serialize(lastListRegionalRanking);

        }

        /// <summary>
        /// 完成订单前十描绘结果
        /// </summary>
        public void TopTenAreaFinishedOrderChart()
        {
            List<RegionalRanking> lastListRegionalRanking = new OrderReportDataInfoService().GetTopAreaFinishedOrderInfo();
            JavaScriptSerializer json = new JavaScriptSerializer();
            topTenAreaByFinishedOrdersArray = json.Serialize(lastListRegionalRanking);
        }

        /// <summary>
        /// 每月平均值描绘结果
        /// </summary>
        private void EveryMonthAvgChart()
        {
            //获取其三端之各月平均消费加总
            List<AvgExpend> lstIOSAvgExpend = new OrderReportDataInfoService().GetAverageConsumption((long)DataSource.IOS);
            List<AvgExpend> lstAndroidAvgExpend = new OrderReportDataInfoService().GetAverageConsumption((long)DataSource.Android);

            JavaScriptSerializer json = new JavaScriptSerializer();
            everyAvgIOSExpendArray = json.Serialize(lstIOSAvgExpend);
            everyAvgAndroidExpendArray = json.Serialize(lstAndroidAvgExpend);
        }



        /// <summary>
        /// 获取每月客户注册数结果
        /// </summary>
        private void EveryMonthRegisterUserChart()
        {
            //获取每月两平台的客户注册统计数值
            List<EveryMonthRegister> lstIOSRegisterUser = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList((long)DataSource.IOS);
            List<EveryMonthRegister> lstAndroidRegisterUser = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList((long)DataSource.Android);
            //获取三端注册总数
            sumAndroidRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount((long)DataSource.Android);
            sumIOSRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount((long)DataSource.IOS);

            JavaScriptSerializer json = new JavaScriptSerializer();
            everyMonthAndroidRegisterUserArray = json.Serialize(lstAndroidRegisterUser);
            everyMonthIOSRegisterUserArray = json.Serialize(lstIOSRegisterUser);
        }

        /// <summary>
        /// 派车地区排行
        /// </summary>
        private void TopFiveCarAreaDistrctChart()
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            // The city ranking is serialized as it is. The city values in it then drive one query
            // per city for the per-type counts below.
            List<DistributionDriverRanking> lstDistrctChart = new UserReportDataInfoService().GetTopAreaRegionalInfo();
            topFiveAreaByCarArray = json.Serialize(lstDistrctChart);

            // There is one list per vehicle group. Entry i of each list belongs to the i-th city,
            // so the chart can line the groups up by city.
            List<string> jinBeiCarCountIntArray = new List<string>();//锦杯车辆数
            List<string> mianBaoCarCountIntArray = new List<string>();//面包车辆数
            List<string> xiangHuoCarCountIntArray = new List<string>();//箱货车辆数
            int groupCount = 0;
            foreach (DistributionDriverRanking item in lstDistrctChart)
            {
                List<DistributionCarCount> lstCarItem = new UserReportDataInfoService().GetTopAreaValueInfo(item.city);
                // groupCount counts the cities handled so far. After city k, each list should hold
                // k entries.
                groupCount++;
                foreach (var itemValue in lstCarItem)
                {
                    switch (itemValue.carType)
                    {
                        // JB counts go into the mianBao list and JM counts into the jinBei list.
                        // everyCarAvgExpend pairs the same types with its jinBei and xianMian
                        // fields.
                        case (long)CarType.JB:
                            {
                                mianBaoCarCountIntArray.Add(itemValue.numberOfCarTypeCount.ToString());
                            }
                            break;
                        case (long)CarType.JM:
                            {
                                jinBeiCarCountIntArray.Add(itemValue.numberOfCarTypeCount.ToString());
                            }
                            break;
                        case (long)CarType.XH:
                            {
                                xiangHuoCarCountIntArray.Add(itemValue.numberOfCarTypeCount.ToString());
                            }
                            break;
                        default:
                            break;
                    }
                }
                if (groupCount != 0)
                {
                    // If a city had no row for a type, that list falls one short, and one "0" is
                    // added. For example, after city 2 with one JB count so far, 1 % 2 != 0, so
                    // "0" is appended and the count becomes 2. At most one "0" is added per list
                    // per city.
                    if (mianBaoCarCountIntArray.Count % groupCount != 0)
                    {
                        mianBaoCarCountIntArray.Add("0");
                    }
                    if (jinBeiCarCountIntArray.Count % groupCount != 0)
                    {
                        jinBeiCarCountIntArray.Add("0");
                    }
                    if (xiangHuoCarCountIntArray.Count % groupCount != 0)
                        xiangHuoCarCountIntArray.Add("0");
                }
                else
                {
                    mianBaoCarCountIntArray.Add("0");
                    jinBeiCarCountIntArray.Add("0");
                    xiangHuoCarCountIntArray.Add("0");
                }
            }

            // The lists hold numbers as strings, so the JSON arrays hold quoted values.
            jinBeiCarCountArray = json.Serialize(jinBeiCarCountIntArray);
            mianBaoCarCountArray = json.Serialize(mianBaoCarCountIntArray);
            xiangHuoCarCountArray = json.Serialize(xiangHuoCarCountIntArray);



        }


        /// <summary>
        /// 页面基本统计数据显示
        /// </summary>
        private void BasicInformationDisplay()
        {
            // The three parts each set their own fields. Their order doesn't matter.
            orderBasicDataDisplay();
            userBasicDataDisplay();
            everyCarAvgExpend();
        }

        /// <summary>
        /// 订单基本统计数据
        /// </summary>
        private void orderBasicDataDisplay()
        {
            Dictionary<string, string> searchDic2 = new Dictionary<string, string>();
            Dictionary<string, string> searchDic3 = new Dictionary<string, string>();
            #region  设置统计查询日期
            DateTime dateStar;
            // Round-tripping through ToString and TryParse drops the sub-second part of the
            // current time. Only the day parts are used.
            DateTime.TryParse(DateTime.Now.ToString(), out dateStar);
            searchDic2.Add("yeardateend", dateStar.Year.ToString());
            searchDic2.Add("monthdateend", dateStar.Month.ToString());
            searchDic2.Add("daydateend", dateStar.Day.ToString());


            DateTime newOrderDateStar;
            // The current window runs from 29 days back to today. For example, from today at day
            // 60, it covers days 31 to 60.
            DateTime.TryParse(dateStar.AddDays(-29).ToString(), out newOrderDateStar);
            searchDic2.Add("yeardatestar", newOrderDateStar.Year.ToString());
            searchDic2.Add("monthdatestar", newOrderDateStar.Month.ToString());
            searchDic2.Add("daydatestar", newOrderDateStar.Day.ToString());

            searchDic3.Add("yeardateend", newOrderDateStar.Year.ToString());
            searchDic3.Add("monthdateend", newOrderDateStar.Month.ToString());
            searchDic3.Add("daydateend", newOrderDateStar.Day.ToString());


            DateTime oldOrderDateStar;
            // The previous window ends on the current window's start day and begins 30 days before
            // it. In the same example it covers days 1 to 31, sharing day 31.
            DateTime.TryParse(newOrderDateStar.AddDays(-30).ToString(), out oldOrderDateStar);
            searchDic3.Add("yeardatestar", oldOrderDateStar.Year.ToString());
            searchDic3.Add("monthdatestar", oldOrderDateStar.Month.ToString());
            searchDic3.Add("daydatestar", oldOrderDateStar.Day.ToString());
            #endregion

            //请求两个周期时间的数据直接求出差值
            List<OrderBasicData> lastBasicData = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(searchDic3);
            List<OrderBasicData> newBasicData = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(searchDic2);
            // Only the last row's values are kept. If there are no rows, basicOrderCount and
            // basicOrderIncome keep whatever they held before.
            foreach (OrderBasicData model in newBasicData)
            {
                basicOrderCount = model.totalFinishOrderCount;
                basicOrderIncome = model.totalOrderAmount;
            }
            int oldOrderCount = 0;
            decimal oldOrderIncome = 0.0m;
            foreach (OrderBasicData model in lastBasicData)
            {
                oldOrderCount = model.totalFinishOrderCount;
                oldOrderIncome = model.totalOrderAmount;
            }

            // If the previous period has no rows, its values stay 0 and the label becomes the
            // fixed "+0%" growth text.
            basicOrderCountGrowth = GetAcpReportDataGrowthOrDecrease(basicOrderCount, oldOrderCount);
            basicIncomeLastGrowth = GetAcpReportDataGrowthOrDecrease(basicOrderIncome, oldOrderIncome);
        }
        /// <summary>
        /// 用户统计数据展示
        /// </summary>
        private void userBasicDataDisplay()
        {
            //定义时间参数
            DateTime dateStar, lastDate;
            DateTime now = DateTime.Now;
            #region 设置查询日期
            //获取当前日期
            DateTime.TryParse(now.ToString(), out dateStar);
            now = DateTime.Now;
            now = now.AddDays(-1);
            // Compares today's registrations with yesterday's, each matched by its day, month and
            // year.
            DateTime.TryParse(now.ToString(), out lastDate);
            #endregion

            //统计当前用户数及司机数
            basicRegisterUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType((long)UserType.Shipper, dateStar.Day, dateStar.Month, dateStar.Year);
            basicRegisterDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType((long)UserType.Business, dateStar.Day, dateStar.Month, dateStar.Year);

            //求历史用户数及司机数
            int lastRegisterUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType((long)UserType.Shipper, lastDate.Day, lastDate.Month, lastDate.Year);
            int lastRegisterDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType((long)UserType.Business, lastDate.Day, lastDate.Month, lastDate.Year);

            //求差值
            basicRegisterUserGrowth = GetAcpReportDataGrowthOrDecrease(basicRegisterUserCount, lastRegisterUserCount);
            basicRegisterDriverGrowth = GetAcpReportDataGrowthOrDecrease(basicRegisterDriverCount, lastRegisterDriverCount);
        }

        private void everyCarAvgExpend()
        {
            DateTime dateStar;
            decimal lastJMAvg, lastMBAvg, lastXHAvg;

            #region 设置查询日期
            DateTime now = DateTime.Now;
            DateTime.TryParse(now.ToString(), out dateStar);
            now = DateTime.Now;
            // Compares this calendar year with last year. Only the Year is passed, so the
            // year-long average is used each time.
            now = now.AddYears(-1);
            DateTime lastDate;
            DateTime.TryParse(now.ToString(), out lastDate);
            #endregion

            //得到当前单车平均收益
            basicJinBeiAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.JM, dateStar.Year);
            basicXianMianAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.JB, dateStar.Year);
            basicXiangHuoAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.XH, dateStar.Year);

            //得到历史单车平均收益
            lastJMAvg = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.JM, lastDate.Year);
            lastMBAvg = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.JB, lastDate.Year);
            lastXHAvg = new OrderReportDataInfoService().GetDifferCarAvgExpend((long)CarType.XH, lastDate.Year);


            //求差值
            basicJinBeiAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicJinBeiAvgExpend, lastJMAvg);
            basicXianMianAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicXianMianAvgExpend, lastMBAvg);
            basicXiangHuoAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicXiangHuoAvgExpend, lastXHAvg);
        }


        /// <summary>
        /// 搜索按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();
        }

        protected void btnOrderSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs(); 
        }

        /// <summary>
        /// 计算统计结果增量或减量
        /// </summary>
        /// <param name="newData">最新数据值</param>
        /// <param name="lastData">上期统计数据值</param>
        /// <returns>和上期数据比较增量或减量</returns>
        public string GetAcpReportDataGrowthOrDecrease(decimal newData, decimal lastData)
        {
            // Convert.ToInt32 rounds first, so a previous value below 0.5 counts as zero. This
            // also avoids dividing by zero and returns the fixed "+0%" growth label.
            if (Convert.ToInt32(lastData) == 0)
            {
                return "+0%环比增长";
            }
            decimal dIncreaseOrDecrease;
            // For example, new 120 and last 100 give 20, shown as "20.00" with the growth suffix.
            // New 80 and last 100 give -20, shown as "-20.00" with the decrease suffix, keeping
            // its minus sign.
            dIncreaseOrDecrease = ((newData - lastData) / lastData) * 100;
            if (dIncreaseOrDecrease < 0)
            {
                return dIncreaseOrDecrease.ToString("#0.00") + "%环比下降";
            }
            else
            {
                return dIncreaseOrDecrease.ToString("#0.00") + "%环比增长";
            }
        }
    }
}
