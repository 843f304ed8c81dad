/*
 * Builds chart series of account-log amounts for a chosen date range, bucketed by day, month or
 * year. Each chart method asks GetAccountLog for the records, which also repairs unreadable date
 * boxes, then walks the range one bucket at a time. For each bucket it sums the amounts of types
 * 1, 2 and 3 and derives a net figure. The five results are stored as JSON arrays in the public
 * string fields, which line up index for index because each bucket adds one entry to every list.
 * The first load draws the last seven days by day, and later draws come from the search button.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class qushi_charge : RENVENIX.Web.admin.ManagePage
    {
        protected HtmlForm form1;
        protected DropDownList dpTime;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;

        /// <summary>
        /// JSON array of bucket labels, where entry i labels entry i in each amount series below;
        /// strWithAmount carries the type 3 sums.
        /// </summary>
        public string strDate = "";
        public string strOnAmount = "";
        public string strOffAmount = "";
        public string strWithAmount = "";
        public string strPlatAmount = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only on first load, the boxes get a seven-day window ending today and that
                // window is drawn; on postback the boxes keep what the user typed and only the
                // search handler redraws.
                this.txtStar.Text = DateTime.Now.AddDays(-7.0).ToString("yyyy-MM-dd");
                this.txtEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.DateChart();
            }
        }

        /// <summary>
        /// Reads the two date boxes for the charts: a start that can't be read becomes seven days
        /// ago and an end that can't be read becomes today, both written back to their boxes.
        /// </summary>
        private List<AccountLog> GetAccountLog(out DateTime _star, out DateTime dateTime)
        {
            string startText = this.txtStar.Text;
            string endText = this.txtEnd.Text;
            if (!DateTime.TryParse(startText, out _star))
            {
                _star = DateTime.Now.AddDays(-7.0).Date;
                startText = _star.ToString("yyyy-MM-dd");
                this.txtStar.Text = startText;
            }
            if (!DateTime.TryParse(endText, out dateTime))
            {
                dateTime = DateTime.Now.Date;
                this.txtEnd.Text = dateTime.ToString("yyyy-MM-dd");
            }
            // The query's upper bound is the day after the end date, while the start goes out as
            // typed or as the repaired default; the chart loops still stop at the end date itself.
            endText = dateTime.AddDays(1.0).ToString("yyyy-MM-dd");
            return new AccountLogService().GetAccountLog(startText, endText);
        }

        public void DateChart()
        {
            List<AccountLog> accountLog = GetAccountLog(out DateTime _star, out DateTime dateTime);
            List<string> date = new List<string>();
            List<string> onAmount = new List<string>();
            List<string> offAmount = new List<string>();
            List<string> phAmount = new List<string>();
            List<string> platAmount = new List<string>();
            // Walks day by day from start to end, both included, so a start on the 1st and an end
            // on the 3rd give three buckets; if the end is before the start the loop never runs
            // and every series is an empty array.
            while (dateTime.Date >= _star.Date)
            {
                // Records match on calendar date only, so the time of day is ignored, and records
                // outside the walked days are never counted.
                IEnumerable<AccountLog> source = from m in accountLog
                                                 where m.createTime.Date == _star.Date
                                                 select m;
                decimal d = source.Where((AccountLog m) => m.type == 1).Sum((AccountLog m) => m.amount);
                decimal d2 = source.Where((AccountLog m) => m.type == 2).Sum((AccountLog m) => m.amount);
                decimal d3 = source.Where((AccountLog m) => m.type == 3).Sum((AccountLog m) => m.amount);
                // Net figure adds types 1 and 2 and subtracts type 3; for sums of 100, 50 and 200
                // it is -50.
                decimal num = (d + d2) - d3;
                onAmount.Add(d.ToString());
                offAmount.Add(d2.ToString());
                phAmount.Add(d3.ToString());
                // A net of zero or below is plotted as 0.1, so the -50 above becomes 0.1; the
                // other three series keep their raw sums.
                num = ((num > 0m) ? num : 0.1m);
                platAmount.Add(num.ToString());
                date.Add(_star.ToString("MM-dd"));
                // Stepping from midnight of the current day drops any time part the parsed start
                // carried after the first pass.
                _star = _star.Date.AddDays(1.0);
            }
            this.strDate = StringExt.ToJson(date);
            this.strOnAmount = StringExt.ToJson(onAmount);
            this.strOffAmount = StringExt.ToJson(offAmount);
            this.strWithAmount = StringExt.ToJson(phAmount);
            this.strPlatAmount = StringExt.ToJson(platAmount);
        }

        /// <summary>
        /// Gives the same output as DateChart; the search handler calls this for the by-day option.
        /// </summary>
        public void DayChart()
        {
            this.DateChart();
        }

        public void MonthChart()
        {
            List<AccountLog> accountLog = GetAccountLog(out DateTime _star, out DateTime dateTime);
            List<string> date = new List<string>();
            List<string> onAmount = new List<string>();
            List<string> offAmount = new List<string>();
            List<string> phAmount = new List<string>();
            List<string> platAmount = new List<string>();
            // Months are compared as year*12+month so the walk crosses year ends: a start in
            // November and an end in February of the next year give four buckets, November through
            // February.
            while (dateTime.Year * 12 + dateTime.Month >= _star.Year * 12 + _star.Month)
            {
                // Each bucket sums only the records GetAccountLog returned that fall in that year
                // and month, so the first and last months hold just what the fetched range
                // covered.
                IEnumerable<AccountLog> source = from m in accountLog
                                                 where m.createTime.Year == _star.Year && m.createTime.Month == _star.Month
                                                 select m;
                decimal d = source.Where((AccountLog m) => m.type == 1).Sum((AccountLog m) => m.amount);
                decimal d2 = source.Where((AccountLog m) => m.type == 2).Sum((AccountLog m) => m.amount);
                decimal d3 = source.Where((AccountLog m) => m.type == 3).Sum((AccountLog m) => m.amount);
                decimal num = (d + d2) - d3;
                onAmount.Add(d.ToString());
                offAmount.Add(d2.ToString());
                phAmount.Add(d3.ToString());
                num = ((num > 0m) ? num : 0.1m);
                platAmount.Add(num.ToString());
                date.Add(_star.ToString("yyyy年MM月"));
                // AddMonths keeps the day of month where it can and clamps it otherwise, so the
                // 31st becomes the last day of February, but the month index still rises by one
                // each pass.
                _star = _star.Date.AddMonths(1);
            }
            this.strDate = StringExt.ToJson(date);
            this.strOnAmount = StringExt.ToJson(onAmount);
            this.strOffAmount = StringExt.ToJson(offAmount);
            this.strWithAmount = StringExt.ToJson(phAmount);
            this.strPlatAmount = StringExt.ToJson(platAmount);
        }

        public void YearChart()
        {
            List<AccountLog> accountLog = GetAccountLog(out DateTime _star, out DateTime dateTime);
            List<string> date = new List<string>();
            List<string> onAmount = new List<string>();
            List<string> offAmount = new List<string>();
            List<string> phAmount = new List<string>();
            List<string> platAmount = new List<string>();
            // One bucket per calendar year, from the start's year to the end's, both included.
            while (dateTime.Year >= _star.Year)
            {
                IEnumerable<AccountLog> source = from m in accountLog
                                                 where m.createTime.Year == _star.Year
                                                 select m;
                decimal d = source.Where((AccountLog m) => m.type == 1).Sum((AccountLog m) => m.amount);
                decimal d2 = source.Where((AccountLog m) => m.type == 2).Sum((AccountLog m) => m.amount);
                decimal d3 = source.Where((AccountLog m) => m.type == 3).Sum((AccountLog m) => m.amount);
                decimal num = (d + d2) - d3;
                onAmount.Add(d.ToString());
                offAmount.Add(d2.ToString());
                phAmount.Add(d3.ToString());
                num = ((num > 0m) ? num : 0.1m);
                platAmount.Add(num.ToString());
                date.Add(_star.ToString("yyyy年"));
                _star = _star.Date.AddYears(1);
            }
            this.strDate = StringExt.ToJson(date);
            this.strOnAmount = StringExt.ToJson(onAmount);
            this.strOffAmount = StringExt.ToJson(offAmount);
            this.strWithAmount = StringExt.ToJson(phAmount);
            this.strPlatAmount = StringExt.ToJson(platAmount);
        }

        /// <summary>
        /// Redraws from the range in the date boxes: options 1 (through DayChart), 4 and any other
        /// value all give the daily chart, while 2 gives monthly and 3 gives yearly.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string selectedValue = this.dpTime.SelectedValue;
            switch (selectedValue)
            {
                case "1":
                    {
                        this.DayChart();
                        break;
                    }
                case "2":
                    {
                        this.MonthChart();
                        break;
                    }
                case "3":
                    {
                        this.YearChart();
                        break;
                    }
                case "4":
                    {
                        this.DateChart();
                        break;
                    }
                default:
                    {
                        this.DateChart();
                        break;
                    }
            }
        }
    }
}
