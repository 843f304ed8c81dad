/*
 * Fills the car-type drop-down on the first request from the car-type dictionary, showing each
 * name and posting its numeric code, with a placeholder item first.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.controls
{
    public partial class Order_CarType : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack) return;
            var carTypeList = new CarTypeDictionaryService().GetList().ToList();
            // At index 0 the placeholder is selected by default, and its code of -1 is what gets
            // posted while it stays selected.
            carTypeList.Insert(0, new CarTypeDictionary() { code = -1, name = "::用车类型::" });
            ddlCar.DataSource = carTypeList;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
        }
    }
}
