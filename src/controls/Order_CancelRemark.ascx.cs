/*
 * Fills the cancel-reason drop-down on the first request from the order dictionary's cancel list,
 * with a placeholder item first; each item shows its value string and also posts it back.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.controls
{
    public partial class Order_CancelRemark : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request stops a rebind from resetting the selection that
            // was posted back.
            if (IsPostBack) return;
            var resultList = new OrderDictionaryService().GetCancelList();
            resultList.Insert(0, new OrderDictionary() { value = "::取消原因::" });
            sel_CancelRemork.DataSource = resultList;
            sel_CancelRemork.DataTextField = "value";
            sel_CancelRemork.DataValueField = "value";
            sel_CancelRemork.DataBind();
        }
    }
}
