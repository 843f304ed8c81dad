/*
 * Reads the optional addressType query value into a public field that the page can read; when the
 * value is missing or empty the field stays empty.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class orderMap : ManagePage
    {

        public string addresstype = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            var _addresstype = DTRequest.GetString("addressType");
            if (!string.IsNullOrEmpty(_addresstype))
            {
                addresstype = _addresstype;
            }
        }
    }
}
