/*
 * Prepares the data for an admin map of order starting points, filtered by car type and city. The
 * selected filters are kept in a Session dictionary under pageCode and restored on a later visit.
 * BindData asks OrderItemService for the points and serializes them to a JSON string in
 * totalPointArray.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;


namespace RENVENIX.Web.admin.other
{
    public partial class visualizationofstartingpoint : ManagePage
    {
        public String pageCode = "visualizationofstartingpoint";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// JSON array built by JavaScriptSerializer from the list of points returned for the
        /// current filters.
        /// </summary>
        public String totalPointArray;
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
                // Each saved value is restored only if its key exists, and a value missing from
                // the list clears that selection.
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

            // Here a value is passed whenever its key exists, even if it is empty.
            if (searchDic.ContainsKey("cartype"))
            {
                dic.Add("cartype", searchDic["cartype"]);
            }

            if (searchDic.ContainsKey("city"))
            {
                dic.Add("city", searchDic["city"]);
            }
            dic.Add("type","1");//开始地址

            List<VisualMapDriverPoint> arrList = new OrderItemService().GetStarOrEndAddressList(dic);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // An empty result serializes to an empty JSON array.
            totalPointArray = serializer.Serialize(arrList);
        }


        private void DropDownListBind()
        {
            List<CarTypeDictionary> listCarType = new CarTypeDictionaryService().GetCarListByStatus();

            ddlOpenCar.DataSource = listCarType;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();

            List<Area> ar = new AreaService().GetAreaListByStatusBarringAllCountry();

            ddlOpenCity.DataSource = ar;
            ddlOpenCity.DataTextField = "name";
            // The area name is used as both text and value, so the city filter compares names, not
            // ids.
            ddlOpenCity.DataValueField = "name";
            ddlOpenCity.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
    }
}
