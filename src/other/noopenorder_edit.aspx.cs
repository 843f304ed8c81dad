/*
 * Backs the detail page for one NoOpenOrder record. On the first request it loads the record named
 * by the "no" query value into OrderModel for the markup, and if the lookup throws it falls back
 * to an empty model.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other
{
    public partial class noopenorder_edit : ManagePage
    {
        /// <summary>
        /// Starts as an empty model, so the markup has an object on postbacks, where nothing is
        /// loaded.
        /// </summary>
        public NoOpenOrder OrderModel = new NoOpenOrder();
        public bool isOpenLoadOrderMap = true;

        public bool isAdminControl = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Case-insensitive check for "admin" in the logged-in user name.
            if (this.GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                this.isAdminControl = true;
            }

            string noNumber = DTRequest.GetString("no").ToString(); 
           
            if (!IsPostBack)
            {
              
                try
                {
                    this.OrderModel = new NoOpenOrderService().GetOrderInfo(noNumber);
                   
                }
                catch (Exception)
                {
                    this.OrderModel = new NoOpenOrder();
                }
            }

        }

        public string GetCarNameByCode(int code)
        {
            // Returns null when no car type matches the code.
            return new CarTypeDictionaryService().GetModelByCarCode(code.ToString())?.name;

        }
    }

}
