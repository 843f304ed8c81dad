/*
 * Builds the point data for a map of order addresses, filtered by car type and city. BindData
 * copies the chosen "cartype" and "city" into the criteria and adds the fixed type "3". It asks
 * the order item service for the points and serializes them to a JSON string in totalPointArray
 * for the page markup. On the first request Page_Load calls InitSearch before DropDownListBind
 * fills the two lists, and the search button reruns LoadSearch from the bound lists.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class endpointvisualization : ManagePage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.InitSearch();
                this.DropDownListBind();
            }
        }

        #endregion

        #region Properties

        //当前页面指定一个type值,如没有参数,可用默认值
        public string pageCode = "endpointvisualization";
        /// <summary>
        /// Holds "cartype" and "city"; either key may be absent in a dictionary restored from
        /// session, so each is tested before use.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// The points as a JSON array string for the page markup.
        /// </summary>
        public string totalPointArray;

        #endregion

        #region task
        private void InitSearch()
        {

            if (this.Session[this.pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                this.searchDic = this.Session[this.pageCode] as Dictionary<string, string>;
                if (searchDic.ContainsKey("cartype"))
                {
                    // FindByValue returns null when no item has the saved value, and IndexOf(null)
                    // then gives -1, which clears the selection.
                    this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(this.ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("city"))
                {
                    this.ddlOpenCity.SelectedIndex = this.ddlOpenCity.Items.IndexOf(this.ddlOpenCity.Items.FindByValue(searchDic["city"]));
                }

                this.BindData();
            }
        }

        private void LoadSearch()
        {
            this.searchDic["cartype"] = this.ddlOpenCar.SelectedValue;
            this.searchDic["city"] = this.ddlOpenCity.SelectedValue;
            this.BindData();
        }

        /// <summary>
        /// BindData
        /// </summary>
        public void BindData()
        {
            var dic = new Dictionary<string, string>();

            if (this.searchDic.ContainsKey("cartype"))
            {
                dic.Add("cartype", this.searchDic["cartype"]);
            }
            if (this.searchDic.ContainsKey("city"))
            {
                dic.Add("city", this.searchDic["city"]);
            }

            //5:线下下单--装货地址,  3:线上下单：卸货地址 
            dic.Add("type", "3");
            List<VisualMapDriverPoint> listPoint = new OrderItemService().GetStarOrEndAddressList(dic);
            JavaScriptSerializer js = new JavaScriptSerializer();//定义序列化的实例  
            // JavaScriptSerializer writes the public properties of each point as one JSON array.
            this.totalPointArray = js.Serialize(listPoint);

        }

        #endregion

        #region Methods

        private void DropDownListBind()
        {
            //绑定预约车型
            var carTypeDictionary = new CarTypeDictionaryService().GetCarListByStatus(); ;
            // The car list shows the name and posts the code.
            this.ddlOpenCar.DataSource = carTypeDictionary;
            this.ddlOpenCar.DataTextField = "name";
            this.ddlOpenCar.DataValueField = "code";
            this.ddlOpenCar.DataBind();

            //绑定预约城市
            var areaInfoByWhere = new AreaService().GetAreaListByStatusBarringAllCountry();
            // The city list uses the name as both text and value, so the "city" criterion is a
            // city name, not a code.
            this.ddlOpenCity.DataSource = areaInfoByWhere;
            this.ddlOpenCity.DataTextField = "name";
            this.ddlOpenCity.DataValueField = "name";
            this.ddlOpenCity.DataBind();
        }
        /// <summary>
        /// 点击搜索--重新搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Reads both dropdowns again and reloads the points.
            this.LoadSearch();
        }

        #endregion
    }
}
