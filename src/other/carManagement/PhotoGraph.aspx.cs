/*
 * Page code-behind whose load handler does nothing; it exposes an empty public fileName string and
 * an ImgPath hidden input.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class PhotoGraph : ManagePage
    {
        public string fileName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               
            }
        }
    }
}
