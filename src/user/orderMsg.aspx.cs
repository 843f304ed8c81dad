/*
 * Shows one order: on the first GET it loads the order named by the id query value into model. On
 * postbacks model stays the empty Order created with the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.Common;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Service;
using RENVENIX.Common.Log;
using RENVENIX.Content.Dto;
namespace RENVENIX.Web.admin.user
{
    public partial class orderMsg : ManagePage
    {
        /// <summary>
        /// The order loaded for the current request of this page.
        /// </summary>
        public Order model = new Order();
        /// <summary>
        /// Static, so this value is shared by every request of this page in the application.
        /// </summary>
        public static DateTime IntervalTime = new DateTime();//计时开始时间
        public static float Interval;//循环调用时间，单位为分钟
        string id;
        public int result = 0;//      0：手动接受  1：自动接受    2：手动拒绝  3：自动拒绝   4：申请撤销   5：订单结束
        public string sendtype;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Throws NullReferenceException when the id query value is absent, because Trim is
            // called directly.
            id = Request.QueryString["id"].Trim();
            if (!Page.IsPostBack)
            {
                model = new OrderService().GetOrderInfo(id);


            }
        }
    }
}
