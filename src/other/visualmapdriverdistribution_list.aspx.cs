/*
 * Prepares the data for an admin map of driver positions, filtered by car type and city. The
 * filters are kept in a Session dictionary under pageCode and restored on a later visit. BindData
 * drops placeholder selections, looks up the point list in CacheHelper under a key made from the
 * filters and today's date, calls DriverPointService only when the key is missing, and serializes
 * the list to JSON in totalDriverPointArray.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other
{
    public partial class visualmapdriverdistribution_list : ManagePage
    {
        public String pageCode = "visualmapdriverdistribution_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public String totalDriverPointArray;
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                InitSearch();
                DropDownListBind();
            }
        }

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string _page = DTRequest.GetString("page");
                
                if (searchDic.ContainsKey("cartype"))
                {
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("city"))
                {
                    ddlOpenCity.SelectedIndex = ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));                   
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = ddlOpenCity.SelectedValue;
            BindData();
        }

        public void BindData()
        {

            Dictionary<string, string> dic = new Dictionary<string, string>();

            // An empty value or the -1 placeholder inserted by DropDownListBind means no car type
            // filter.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1"))
            {
                dic.Add("cartype", searchDic["cartype"]);
            }

            // An empty value or the placeholder city name means no city filter.
            if (searchDic.ContainsKey("city") && !searchDic["city"].Equals("") && !searchDic["city"].Equals("请选择城市"))
            {
                dic.Add("city", searchDic["city"]);
            }

            List<VisualMapDriverPoint> arrList = new List<VisualMapDriverPoint>();
            // With cartype 2 and city A the key becomes visualmapdriverdistribution_list +
            // cartype=2_city=A + today's short date; with no filters it is pageCode plus the date,
            // so different filters and different days get separate entries.
            string cacheKey = pageCode + string.Join("_", dic.Select(kv => kv.Key + "=" + kv.Value)) + DateTime.Now.ToShortDateString();
            if (CacheHelper.IsExist(cacheKey))
            {
                arrList = CacheHelper.Get(cacheKey) as List<VisualMapDriverPoint>;
            }
            else{
                arrList = new DriverPointService().GetTotalDriverPointList(dic);
                // The fresh list is stored with 60 as the Insert argument, so later requests with
                // the same key read the cached list.
                CacheHelper.Insert(cacheKey, arrList, 60);
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            totalDriverPointArray = serializer.Serialize(arrList);
        }


        private void DropDownListBind()
        {
            List<CarTypeDictionary> listCarType = new CarTypeDictionaryService().GetCarListByStatus();
            // Placeholder with code -1, which BindData treats as no car type filter.
            listCarType.Insert(0, new CarTypeDictionary()
            {
                 code=-1,
                  name="请选择车型"
            });

            ddlOpenCar.DataSource = listCarType;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();

            List<Area> ar = new AreaService().GetAreaListByStatus();
            // Only the name is set, so the item's value equals that name, which is what BindData
            // checks.
            ar.Insert(0, new Area()
            {
                name = "请选择城市",
            });
            ddlOpenCity.DataSource = ar;
            ddlOpenCity.DataTextField = "name";
            ddlOpenCity.DataValueField = "name";
            ddlOpenCity.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
    }
}
