/*
 * Shows one article: the id query value is looked up through ArticleService, and when found, its
 * title becomes the page title and its content is placed in the litTxt literal.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Repository.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common.Web;
using RENVENIX.Common.Base;

namespace RENVENIX.Web
{
    public partial class a : System.Web.UI.Page
    {
        public Article model = new Article();
        protected void Page_Load(object sender, EventArgs e)
        {
            Guid id = DTRequest.GetString("id").ToGuid();
            // A missing article leaves model null, and the title and literal stay unset.
            model = new ArticleService().GetModel(id);
            if (model != null)
            {
                Title = model.title;
                litTxt.Text = model.content;
            }
        }
    }
}
