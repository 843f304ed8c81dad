/*
 * Edits one car record keyed by a Guid id from the query string. The first load fills the name,
 * phone and logo fields from the stored record. The submit handler reloads the record by the id
 * kept in the hidden field, copies the fields back and saves it, or saves a new Car when nothing
 * matches.
 */
namespace RENVENIX.Web.admin.settings
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI
.HtmlControls;
	using RENVENIX.Common;
	using RENVENIX.Content.Model;
	using RENVENIX.Content.Service;

	public partial class car_edit : ManagePage
	{
        public string Logo = string.Empty;
		protected void Page_Load( object sender,EventArgs e )
		{
            ChkAdminLevel("car_list", DTEnums.ActionEnum.View.ToString());
            string id = DTRequest.GetString( "id" );
            // Without an id, the empty Guid is used, so the lookup below finds nothing and submit
            // creates a new car.
            if( string.IsNullOrEmpty( id ) )
            {
                Guid g = Guid.Empty;
                id = g.ToString();
                this.hfId.Value = id;
            }

			if( !Page.IsPostBack )
			{
                Car model = AppService.CarService.FirstOrDefault( "where id=@0", id );
                if ( model != null )
                {
                    this.txtPictureId.Text = model.logo;
                    this.Logo = GetPictureHtml(model.logo, 0);

                    this.txtName.Text = model.name;
                    this.txtTel.Text = model.tel;

                    // Keeps the loaded id across the postback, because btnSubmit_Click reads the
                    // hidden field and not the query string.
                    this.hfId.Value = model.id.ToString();
                }

			}
        }

		protected void btnSubmit_Click( object sender,EventArgs e )
		{
            Car model = AppService.CarService.FirstOrDefault( "where id=@0", this.hfId.Value );
            if( model == null )
            {
                model = new Car();
            }
			
			model.name = txtName.Text;
			model.tel = txtTel.Text;
            model.logo = this.txtPictureId.Text;
			AppService.CarService.Save(model);
            this.JscriptMsg( "修改成功！", "car_list.aspx" );
            AddAdminLog( "Edit", "修改特殊车辆" );

		}
         
	}
}
