/*
 * Builds the data for an admin report page of daily registrations. A date range from two text
 * boxes is saved in session under pageCode, and DoCharts, through OrderCharts and
 * OrderStatisticsChart, turns it into comma-joined per-day count series plus headline counts in
 * public fields. A first visit either reads and saves the boxes or reuses a range saved earlier.
 * Postbacks skip Page_Load's work, and the search buttons re-read the boxes. Further methods fill
 * JSON chart strings from report services and compute percentage labels through
 * GetAcpReportDataGrowthOrDecrease.
 */
using System;
using System.Collections.Generic;
using System.Web;
using RENVENIX.Content.Service;
using RENVENIX.Content.Utility;
using RENVENIX.Content.Utility.Extension;
using RENVENIX.Content.Model;
using System.Xml.Serialization;
namespace RENVENIX.Web.admin.other
{
    public partial class dataSmsReportReg_list : ManagePage
    {
        public string totalOrderArray;//订单统计
        public string finishOrderArray;//完成的订单统计
        public string userRegisterIOSArray;//用户注册统计
        public string userRegisterAndroidArray;//安卓用户注册统计
        /// <summary>
        /// This field and the ones below it through topFiveAreaByCarArray hold JavaScriptSerializer
        /// output from their chart methods and stay null until that method runs.
        /// </summary>
        public string topFiveAreaByOrder;//各地区订单数TOP5
        public string everyAvgIOSExpendArray;//IOS平均消费
        public string everyAvgAndroidExpendArray;//安卓平均消费
        /// <summary>
        /// Index i in these three arrays refers to the i-th area in topFiveAreaByCarArray, and a
        /// missing type count is stored as "0".
        /// </summary>
        public string jinBeiCarCountArray;//金杯车t
        public string mianBaoCarCountArray;//面包t
        public string xiangHuoCarCountArray;// 厢货t
        public string topFiveAreaByCarArray;// 司机分布之 地区排行
        /// <summary>
        /// Headline figures: OrderStatisticsChart sets the first four from service counts, and the
        /// three basic-data methods overwrite them with window-based values when they run.
        /// </summary>
        public int basicOrderCount;
        public decimal basicOrderIncome;
        public int basicRegisterUserCount;
        public int basicRegisterDriverCount;
        public decimal basicJinBeiAvgExpend;
        public decimal basicXianMianAvgExpend;
        public decimal basicXiangHuoAvgExpend;

        /// <summary>
        /// Labels from GetAcpReportDataGrowthOrDecrease that compare each basic* figure with its
        /// earlier period, such as "-20.00%环比下降".
        /// </summary>
        public string basicOrderCountGrowth;
        public string basicIncomeLastGrowth;
        public string basicRegisterDriverGrowth;
        public string basicRegisterUserGrowth;
        public string basicJinBeiAvgExpendGrowth;
        public string basicXianMianAvgExpendGrowth;
        public string basicXiangHuoAvgExpendGrowth;

        public string everyMonthIOSRegisterUserArray; //IOS每月注册用户
        public string everyMonthAndroidRegisterUserArray;//安卓每月注册用户

        /// <summary>
        /// Whole-period registration totals for codes 2 (Android) and 3 (iOS), filled by
        /// EveryMonthRegisterUserChart.
        /// </summary>
        public int sumAndroidRegisterUserCount;
        public int sumIOSRegisterUserCount;

        public string topTenAreaByFinishedOrdersArray; //各地区完成订单TOP10



        /// <summary>
        /// Per-day series from OrderStatisticsChart: quoted dates in dayStr and plain counts in the
        /// rest, all comma-joined in the same row order so position i matches across them.
        /// </summary>
        public string dayStr = "";//日期结合   
        public string workercountstr = "";
        public string workervipcountstr = "";
        public string drivercountstr = "";
        public string drivervipcountstr = "";
        public string usercountstr = "";
        /// <summary>
        /// Session key for this page's saved range; it differs from the amount report page's key,
        /// so each page keeps its own search.
        /// </summary>
        public string pageCode = "dataSmsReportReg_list";
        /// <summary>
        /// Holds the "orderstar" and "orderend" texts, and is replaced by the session entry when
        /// one exists.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Charts are drawn here only on a first GET; postbacks rely on the button handlers
            // calling LoadSearchs.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {

            // With no saved range the boxes are read and saved; otherwise the earlier range is
            // reused, so coming back keeps the last search.
            if (Session[pageCode] == null)
            {
                LoadSearchs();

            }
            else
            {

                // The as cast yields null unless the entry is a Dictionary<string, string>, and
                // OrderStatisticsChart reads searchDic without a null check.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                DoCharts();
            }

        }

        private void LoadSearchs()
        {

            // Blank boxes are saved as empty strings, which OrderStatisticsChart treats as unset.
            searchDic["orderstar"] = txtOrderStar.Text;
            searchDic["orderend"] = txtOrderEnd.Text;
            // Stored before drawing, so the next first visit reuses it.
            Session[pageCode] = searchDic;
            DoCharts();

        }


        /**
         * 统计
         * */
        public void DoCharts()
        {

            OrderCharts();
        }


        /**
         * 订单统计
         * */
        public void OrderCharts()
        {
            //订单状况统计
            OrderStatisticsChart();
        }

        /**
         * 用户统计
         * */
        public void UserCharts()
        {

            //distribution of drivers
            TopFiveCarAreaDistrctChart();

            //上月注册用户账户统计
            EveryMonthRegisterUserChart();
        }
       
        /**
         * 订单统计
         * */
        private void OrderStatisticsChart()
        {
            Dictionary<string, string> soDic = new Dictionary<string, string>();

            // Default window covers the last 30 days up to now and is used for any bound that is
            // blank or unparseable.
            DateTime dtStart = DateTime.Now.AddDays(-30);
            DateTime dtEnd = DateTime.Now;


            if (searchDic.ContainsKey("orderstar") && !string.IsNullOrEmpty(searchDic["orderstar"]))
            {

                DateTime parsedStart;
                // Parsing follows the server culture; rejected text keeps the default start.
                if (DateTime.TryParse(searchDic["orderstar"], out parsedStart)) dtStart = parsedStart;
                soDic.Add("yeardatestar", dtStart.Year.ToString());
                soDic.Add("monthdatestar", dtStart.Month.ToString());
                soDic.Add("daydatestar", dtStart.Day.ToString());
            }


            if (searchDic.ContainsKey("orderend") && !string.IsNullOrEmpty(searchDic["orderend"]))
            {
                DateTime parsedEnd;
                // Likewise, rejected end text keeps now as the upper bound.
                if (DateTime.TryParse(searchDic["orderend"], out parsedEnd)) dtEnd = parsedEnd;
                soDic.Add("yeardateend", dtEnd.Year.ToString());
                soDic.Add("monthdateend", dtEnd.Month.ToString());
                soDic.Add("daydateend", dtEnd.Day.ToString());
            }

            // Headline counts from four services that take no range arguments, so they ignore the
            // chosen dates.
            basicOrderCount = new OrderService().GetTempTelOrderCount();
            basicOrderIncome = new UserWorkerService().GetTempWorkerCount();
            basicRegisterUserCount = new UserShipperService().GetTempUserCount();
            basicRegisterDriverCount = new UserBusinessService().GetTempDriverCount();


            
            // Bounds are sent as short-date text in the server culture, which the service must
            // parse the same way.
            List<OrderService.dtUser> dtlist = new OrderService().GetUserListByDt(dtStart.ToShortDateString(), dtEnd.ToShortDateString());

            // Each row adds one entry to every series, keeping them aligned. Example: rows with
            // usercount 3 and 0 give usercountstr "3,0," before the trim.
            foreach (OrderService.dtUser r in dtlist)
            {
                dayStr += "'" + r.createdate + "',";
                workercountstr += (r.workercount) + ",";
                workervipcountstr += (r.workervipcount) + ",";
                drivercountstr += (r.drivercount) + ",";
                drivervipcountstr += (r.drivervipcount) + ",";
                usercountstr += (r.usercount) + ",";

            }

            // Strips the trailing comma, so "3,0," becomes "3,0"; with no rows each series stays
            // empty.
            dayStr = dayStr.TrimEnd(',');
            workercountstr = workercountstr.TrimEnd(',');
            workervipcountstr = workervipcountstr.TrimEnd(',');
            drivercountstr = drivercountstr.TrimEnd(',');
            drivervipcountstr = drivervipcountstr.TrimEnd(',');
            usercountstr = usercountstr.TrimEnd(',');
        }

        /**
         * TOP5的地区统计
         * */
        private void TopFiveAreaChart()
        {
            //用户订单数排行
            List<RegionalRanking> topAreaList = new OrderReportDataInfoService().GetTopAreaRegionalInfo();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The ranking list becomes one JSON array in list order.
            topFiveAreaByOrder = serializer.Serialize(topAreaList);
        }

        /**
         * 各地区完成订单TOP10统计
         * */
        public void TopTenAreaFinishedOrderChart()
        {
            //完成订单数TOP十统计
            List<RegionalRanking> topAreaList = new OrderReportDataInfoService().GetTopAreaFinishedOrderInfo();
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            topTenAreaByFinishedOrdersArray = serializer.Serialize(topAreaList);
        }


        /**
        * 1月平均消费额
        * 2月平均消费额
        * 3月平均消费额
        * */
        private void EveryMonthAvgChart()
        {

            // Code 3 is the iOS series and 2 the Android one, matching the codes
            // EveryMonthRegisterUserChart uses.
            List<AvgExpend> iosAvgExpendList = new OrderReportDataInfoService().GetAverageConsumption(3);
            List<AvgExpend> androidAvgExpendList = new OrderReportDataInfoService().GetAverageConsumption(2);
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            everyAvgIOSExpendArray = serializer.Serialize(iosAvgExpendList);
            everyAvgAndroidExpendArray = serializer.Serialize(androidAvgExpendList);


        }


        /**
         * 每月注册用户
         * */
        private void EveryMonthRegisterUserChart()
        {
            // Four service calls: monthly lists and totals per platform code, with only the lists
            // serialized.
            List<EveryMonthRegister> iosMonthRegisterUserCount = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList(3);
            List<EveryMonthRegister> androidMonthRegisterUserCount = new UserReportDataInfoService().GetEveryMonthRegisterUserCountList(2);
            sumAndroidRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount(2);
            sumIOSRegisterUserCount = new UserReportDataInfoService().GetSumRegisterUserCount(3);
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            everyMonthAndroidRegisterUserArray = serializer.Serialize(androidMonthRegisterUserCount);
            everyMonthIOSRegisterUserArray = serializer.Serialize(iosMonthRegisterUserCount);
        }
        /**
         * TOP5 地区 司机分布统计
         * */
        private void TopFiveCarAreaDistrctChart()
        {
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The ranked areas are serialized first, and the loop walks the same list in the same
            // order, so the type arrays line up with it.
            List<DistributionDriverRanking> distributiondriverlist = new UserReportDataInfoService().GetTopAreaRegionalInfo();
            topFiveAreaByCarArray = serializer.Serialize(distributiondriverlist);
            //司机分布统计
            List<string> jinBei = new List<string>();
            List<string> mianBao = new List<string>();
            List<string> xiangHuo = new List<string>();
            int countCarType = 0;
            foreach (DistributionDriverRanking area in distributiondriverlist)
            {
                // One service call per area, keyed by its city.
                List<DistributionCarCount> listCarModel = new UserReportDataInfoService().GetTopAreaValueInfo(area.city);
                // Number of areas seen so far, including the current one, which the padding check
                // below compares against.
                countCarType++;
                foreach (DistributionCarCount carModel in listCarModel)
                {
                    // Code 1 maps to mianBao, 2 to jinBei and 3 to xiangHuo, as in
                    // everyCarAvgExpend; other codes are ignored and padded as "0". Alignment
                    // needs at most one row per type per area.
                    switch (carModel.carType)
                    {
                        case 1: mianBao.Add(carModel.numberOfCarTypeCount.ToString()); break;
                        case 2: jinBei.Add(carModel.numberOfCarTypeCount.ToString()); break;
                        case 3: xiangHuo.Add(carModel.numberOfCarTypeCount.ToString()); break;
                    }
                }

                // countCarType is already the number of areas seen. A list shorter than it missed
                // this area, so it gets a "0". For example, after 2 areas, a
                // jinBei count of 1 gets a pad to 2, keeping the index aligned with the area.
                if (countCarType != 0)
                {
                    if (mianBao.Count < countCarType)
                    {
                        mianBao.Add(0.ToString());
                    }
                    if (jinBei.Count < countCarType)
                    {
                        jinBei.Add(0.ToString());
                    }
                    if (xiangHuo.Count < countCarType)
                        xiangHuo.Add(0.ToString());
                }
                else
                {
                    mianBao.Add(0.ToString());
                    jinBei.Add(0.ToString());
                    xiangHuo.Add(0.ToString());
                }
            }
            // Serialized as JSON string arrays, e.g. ["0","5"] for two areas.
            jinBeiCarCountArray = serializer.Serialize(jinBei);
            mianBaoCarCountArray = serializer.Serialize(mianBao);
            xiangHuoCarCountArray = serializer.Serialize(xiangHuo);
        }
        /**
        * 基础数据展示
        * */
        private void BasicInformationDisplay()
        {
            // Runs the three headline methods in sequence; each writes its own basic* fields and
            // growth labels.
            orderBasicDataDisplay();
            userBasicDataDisplay();
            everyCarAvgExpend();

        }
        /**
         * 订单统计
         * */
        private void orderBasicDataDisplay()
        {
            Dictionary<string, string> soDic = new Dictionary<string, string>();
            Dictionary<string, string> fsoDic = new Dictionary<string, string>();
            DateTime dtNow;
            // Round-trips now through culture-dependent text; a failed parse leaves
            // DateTime.MinValue.
            DateTime.TryParse(DateTime.Now.ToString(), out dtNow);
            soDic.Add("yeardateend", dtNow.Year.ToString());
            soDic.Add("monthdateend", dtNow.Month.ToString());
            soDic.Add("daydateend", dtNow.Day.ToString());
            DateTime dtStart;
            // Current window covers 30 days inclusive, from 29 days ago through today.
            DateTime.TryParse(dtNow.AddDays(-29).ToString(), out dtStart);
            soDic.Add("yeardatestar", dtStart.Year.ToString());
            soDic.Add("monthdatestar", dtStart.Month.ToString());
            soDic.Add("daydatestar", dtStart.Day.ToString());

            // The earlier window ends on the current start day and begins 30 days earlier: with
            // today as day 60, the windows are days 31 to 60 and 1 to 31.
            fsoDic.Add("yeardateend", dtStart.Year.ToString());
            fsoDic.Add("monthdateend", dtStart.Month.ToString());
            fsoDic.Add("daydateend", dtStart.Day.ToString());
            DateTime dtPreviousStart;
            DateTime.TryParse(dtStart.AddDays(-30).ToString(), out dtPreviousStart); ;
            fsoDic.Add("yeardatestar", dtPreviousStart.Year.ToString());
            fsoDic.Add("monthdatestar", dtPreviousStart.Month.ToString());
            fsoDic.Add("daydatestar", dtPreviousStart.Day.ToString());

            //近30天订单总数和总收入
            List<OrderBasicData> listLastThirtyDays = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(fsoDic);
            List<OrderBasicData> listFinishOrderIncome = new OrderReportDataInfoService().GetFinishOrderCountAndSalary(soDic);
            if (listFinishOrderIncome.Count > 0)
            {
                // The last returned row wins; with no rows, the basic figures keep their earlier
                // values.
                foreach (OrderBasicData modelIncomeData in listFinishOrderIncome)
                {
                    basicOrderCount = modelIncomeData.totalFinishOrderCount;
                    basicOrderIncome = modelIncomeData.totalOrderAmount;
                }
            }


            // Zero defaults make the growth label "+0%环比增长" when the earlier window has no rows.
            int preTotalFinishOrderCount = 0;
            decimal preTotalOrderAmount = (decimal)0.0000;
            if (listLastThirtyDays.Count > 0)
            {
                foreach (OrderBasicData modelLastThirtyData in listLastThirtyDays)
                {
                    preTotalFinishOrderCount = modelLastThirtyData.totalFinishOrderCount;
                    preTotalOrderAmount = modelLastThirtyData.totalOrderAmount;
                }
            }

            basicOrderCountGrowth = GetAcpReportDataGrowthOrDecrease(basicOrderCount, preTotalFinishOrderCount);
            basicIncomeLastGrowth = GetAcpReportDataGrowthOrDecrease(basicOrderIncome, preTotalOrderAmount);
        }

        /**
         * 用户统计
         * */
        private void userBasicDataDisplay()
        {
            DateTime dt;
            DateTime.TryParse(DateTime.Now.ToString(), out dt);
            DateTime lastDt;
            DateTime.TryParse(DateTime.Now.AddDays(-1).ToString(), out lastDt);


            // Today's counts for types 1 and 2 are compared with yesterday's, with the date passed
            // as separate day, month and year.
            basicRegisterUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(1, dt.Day, dt.Month, dt.Year);
            basicRegisterDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(2, dt.Day, dt.Month, dt.Year);

            int registerUserCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(1, lastDt.Day, lastDt.Month, lastDt.Year);
            int registerDriverCount = new UserReportDataInfoService().GetDayRegisterTotalCountByUserType(2, lastDt.Day, lastDt.Month, lastDt.Year);


            basicRegisterUserGrowth = GetAcpReportDataGrowthOrDecrease(basicRegisterUserCount, registerUserCount);
            basicRegisterDriverGrowth = GetAcpReportDataGrowthOrDecrease(basicRegisterDriverCount, registerDriverCount);


        }
        /**
         * 金杯，面包，厢货每辆车的消费比，本年度的与上年度的环比
         * */
        private void everyCarAvgExpend()
        {
            DateTime dt;
            DateTime.TryParse(DateTime.Now.ToString(), out dt);
            DateTime lastDt;
            DateTime.TryParse(DateTime.Now.AddYears(-1).ToString(), out lastDt);

            // This year's average for car codes 2, 1 and 3, compared below with the previous
            // calendar year.
            basicJinBeiAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(2, dt.Year);
            basicXianMianAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(1, dt.Year);
            basicXiangHuoAvgExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(3, dt.Year);

            decimal lastJinBeiExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(2, lastDt.Year);
            decimal lastMianBaoExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(1, lastDt.Year);
            decimal lastXiangHuoExpend = new OrderReportDataInfoService().GetDifferCarAvgExpend(3, lastDt.Year);

            basicJinBeiAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicJinBeiAvgExpend, lastJinBeiExpend);
            basicXianMianAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicXianMianAvgExpend, lastMianBaoExpend);
            basicXiangHuoAvgExpendGrowth = GetAcpReportDataGrowthOrDecrease(basicXiangHuoAvgExpend, lastXiangHuoExpend);

        }

        /// <summary>
        /// Both buttons reload the boxes, save them and redraw.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();
        }

        protected void btnOrderSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();

        }
        /**
         * 获取报表数据环比增减
         * */
        public string GetAcpReportDataGrowthOrDecrease(decimal newData, decimal lastData)
        {
            // Convert.ToInt32 rounds ties to even, so lastData from -0.5 through 0.5 counts as
            // zero and returns the fixed label without dividing; values beyond the int range throw
            // OverflowException.
            if (Convert.ToInt32(lastData) == 0)
            {
                return "+0%环比增长";
            }
            else
            {

                // A small nonzero lastData inflates the ratio, e.g. 6 against 0.6 gives 900.00.
                decimal result = ((newData - lastData) / (lastData)) * 100;
                // Exactly 0 falls to the growth branch as "0.00%环比增长".
                if (result < 0)
                {
                    return result.ToString("#0.00") + "%环比下降";
                }
                else
                {
                    return result.ToString("#0.00") + "%环比增长";
                }
            }
        }
    }
}
