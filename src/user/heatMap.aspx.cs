/*
 * Shows order GPS points on a map. On the first GET the city dropdown is filled from AreaService.
 * On every request, including postbacks, the date range, order type and city are read straight
 * from the request. The matching OrderGps list is then serialised to JSON in driverLocation for
 * the markup, and the map centre moves to the first point. LoadSearch runs the same query from the
 * server controls and stores its criteria in Session under pageCode.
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
    public partial class heatMap : ManagePage
    {
        /// <summary>
        /// Static, so one value is shared by every request in the process; ToAjax returns it.
        /// </summary>
        public static string DivState = "";
        public int type = 1;
        public Area model = new Area();
        public string pageCode = "headMap";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public string driverLocation = "";
        /// <summary>
        /// Written as "lng, lat"; replaced by the first GPS point whenever the query returns any.
        /// </summary>
        public string initLocation = "116.418261, 39.921984";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
            }

            // Fetched on every request, but added to the dropdown only on the first GET, so
            // postbacks keep the items from view state. The "全国" entry is skipped, and each name
            // serves as both text and value.
            List<Area> AreaList = new AreaService().GetList().OrderBy(a => a.cityId).ToList();
            if (!IsPostBack)
            {
                foreach (var item in AreaList)
                {
                    if (item.name != "全国")
                    {
                        this.selCity.Items.Add(new ListItem() { Text = item.name, Value = item.name });
                    }
                }
            }

           
            
            string txtStar = "";
            string txtEnd = "";
            string selOrdertype = "";
            string selCity = "";
            // Request[...] covers query string and form fields, and a missing key is passed to
            // GetAllOrderGps as an empty string.
            if (Request["txtStar"] != null)
            {
                txtStar = Request["txtStar"];
            }
            if (Request["txtEnd"] != null)
            {
                txtEnd = Request["txtEnd"];
            }
            if (Request["selOrdertype"] != null)
            {
                selOrdertype = Request["selOrdertype"];
            }
            if (Request["selCity"] != null)
            {
                selCity = Request["selCity"];
            }
            List<OrderGps> AllDrivers = new OrderService().GetAllOrderGps(txtStar, txtEnd, selOrdertype, selCity);
            OrderGps ogModel = AllDrivers.FirstOrDefault();
            if (ogModel != null)
            {
                // Longitude first, then latitude, matching the default initLocation format.
                initLocation = ogModel.lng.ToString() + ',' + ogModel.lat.ToString();
            }
            // The field starts empty on each request, so it ends up holding just this JSON array.
            driverLocation += AllDrivers.ToJson();
        }
        ///// <summary>
        ///// 加载筛选
        ///// </summary>
        private void LoadSearch()
        {
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            searchDic["ordertype"] = this.selOrdertype.SelectedValue;
            searchDic["city"] = this.selCity.SelectedValue;
            //初始化查找自己城市的第一个司机的经纬度
            List<OrderGps> AllDrivers = new OrderService().GetAllOrderGps(searchDic["star"], searchDic["end"], searchDic["ordertype"], searchDic["city"]);
            OrderGps ogModel = AllDrivers.FirstOrDefault();
            if (ogModel != null)
            {
                initLocation = ogModel.lng.ToString() + ',' + ogModel.lat.ToString();
            }
            driverLocation += AllDrivers.ToJson();
            // Stores the criteria for later requests under the same pageCode key.
            Session[pageCode] = searchDic;
        }

        public static string ToAjax()
        {
            return DivState;
        }

        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }
    }
}
