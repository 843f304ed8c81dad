/*
 * Shows order average charts for a date range kept in session under pageCode. A first load
 * restores the saved range into the textboxes, or saves the empty form; the search button captures
 * the range again. DoCharts normalizes each bound, passes both to two OrderService queries and
 * stores their results as JSON text in public fields.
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
    public partial class orderavgresponsetime : ManagePage
    {
        public string pageCode = "orderavgresponsetime";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public string totalOrderServailArray=string.Empty;
        public string totalOrderAvgTimeArray=string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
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
                DoCharts();
            }
        }
        private void LoadSearchs()
        {
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            DoCharts();
        }
        /// <summary>
        /// Each non-empty bound is parsed and re-printed with DateTime.ToString in the current
        /// culture. A bound that fails to parse becomes the text of DateTime.MinValue.
        /// </summary>
        public void DoCharts()
        {
            Dictionary<string, string> searchParameter = new Dictionary<string, string>();
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                searchParameter.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                searchParameter.Add("end", end.ToString());
            }
            // A bound that is missing or empty is passed to the service as an empty string.
            string timeStar = searchParameter.ContainsKey("star") ? searchParameter["star"] : "";
            string timeEnd = searchParameter.ContainsKey("end") ? searchParameter["end"] : "";
            var serialChart = new OrderService().GetOrderAvgSerial(timeStar, timeEnd);
            var timeChart = new OrderService().GetOrderAvgResponseTime(timeStar, timeEnd);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            totalOrderServailArray = serializer.Serialize(serialChart);
            totalOrderAvgTimeArray = serializer.Serialize(timeChart);
        }
        /// <summary>
        /// Saves whatever is typed, empty values included, then redraws both charts.
        /// </summary>
        public void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearchs();
        }
    }
}
