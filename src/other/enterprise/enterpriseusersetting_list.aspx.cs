/*
 * Adds a person to an enterprise by phone number. An unknown phone is registered as a new shipper,
 * and a known one is checked against the existing link. The user is then linked to the enterprise
 * given by the query id, and the typed name is saved.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterpriseusersetting_list : ManagePage
    {
        #region Page
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               
            }
        }
        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The enterprise id comes from the query parameter id.
            var companyId=DTRequest.GetQueryString("id");
            var userInfo= new UserShipperService().GetByTel(txtTel.Text);

            if (userInfo==null)
            {
                // Registers the phone with an empty second argument.
                var info= new UserShipperService().Register(txtTel.Text, "");
            }
            else
            {
                var Correlation = new EnterpriseCorrelationService().GetModelByUserIdAndCompanyId(userInfo.id, companyId.ToGuid());
                if (Correlation != null)
                {
                    // Binding is called only when a link between this user and the enterprise is
                    // found.
                    new EnterpriseCorrelationService().ContactBindingUserAndEnterID(userInfo.id, companyId);
                }
            }



            // Looked up again so that a newly registered user has an id here.
            var model = new UserShipperService().GetByTel(txtTel.Text);
            var userId = userInfo == null ? model.id : userInfo.id;
            model.name=txtName.Text;

            var enterpriseCorrelation = new EnterpriseCorrelation();
            enterpriseCorrelation.enterpriseId=companyId.ToGuid();
            enterpriseCorrelation.userId=userId;
            enterpriseCorrelation.remorks="";

           new  EnterpriseCorrelationService().Add(enterpriseCorrelation);
            new UserShipperService().Save(model);
        }
    }
}
