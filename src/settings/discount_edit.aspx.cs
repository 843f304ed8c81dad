/*
 * Edits a discount record. The first load fetches it by the query id, or uses a blank Discount,
 * and Show copies its fields into the form and into the hidden id and area fields. On submit the
 * record is fetched again by the hidden id, and a missing one is created with a creation time and
 * a sequence number. The form values are then written back and the record is saved.
 */
namespace RENVENIX.Web.admin.settings
{
	using System;
	using System.Data;
	using System.Linq;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections.Generic;
	using RENVENIX.Content.Model;
	using RENVENIX.Content;
	using RENVENIX.Content.Service;
	using RENVENIX.Common;

	public partial class discount_edit : ManagePage
	{
		public Discount model = new Discount();
        public List<string> areaList = new List<string>();

		protected void Page_Load( object sender,EventArgs e )
		{
            ChkAdminLevel("discount_list", DTEnums.ActionEnum.View.ToString());
            // Rebuilt on every request, postbacks included, from areas with status 1, ordered by
            // city id.
            this.areaList = new AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId).Select(m=> m.name).ToList();
			if( !Page.IsPostBack )
			{
				string id = DTRequest.GetString( "id" );

				model = new DiscountService().GetModel( id );
                if (model == null)
                {
                    model = new Discount();
                }
                this.Show();
			}
		}

		public void Show()
		{
			txtDescribe.Text = model.describe;
			txtMaxGetCount.Text = model.maxGet.ToString();
			rbGetType.SelectedValue = model.getType.ToString();
			txtAmount.Text = model.amount.ToString();
			txtCount.Text = model.totalCount.ToString();
			txtMinAmount.Text = model.minAmount.ToString();
			// Enabled maps to radio value "1" and disabled to "0"; the submit handler reverses
			// this mapping.
			rbStatus.SelectedValue = model.enabled ? "1" : "0";
			txtTimeoutDay.Text = model.timeOutDay.ToString();

			this.hfId.Value = model.id.ToString();
			hfArea.Value = model.areas;

            litPicture.Text = GetPictureHtml(model.picture, 0);
            this.txtPictureId.Text = model.picture;

            this.rbOrderType.SelectedValue = model.orderTypes.ToString();

            if ( model.isGroup)
            {
                isGroup.Text = "是";
            }
            else
            {
                isGroup.Text = "否";
            }
        }

		protected void btnSubmit_Click( object sender,EventArgs e )
		{
            Discount model = new DiscountService().GetModel( this.hfId.Value );
            if ( model == null )
            {
                model = new Discount();
                model.createTime = DateTime.Now;
                // Numbers start above 1000: a maximum of 250 gives 1001, and a maximum of 1500
                // gives 1501.
                int maxId = new DiscountService().GetMaxId();
                maxId = maxId < 1000 ? 1000 : maxId;
                model.no = (maxId + 1);
            }

			model.describe = txtDescribe.Text;
			model.getType = StringExt.ToInt(rbGetType.SelectedValue);
			model.orderTypes = StringExt.ToInt( this.rbOrderType.SelectedValue );
            model.maxGet = StringExt.ToInt(txtMaxGetCount.Text);
			// Convert.ToDecimal throws a FormatException on text that is not a number, so in that
			// case nothing is saved.
			model.amount = Convert.ToDecimal( txtAmount.Text );
            model.totalCount = StringExt.ToInt( txtCount.Text);
			model.minAmount = Convert.ToDecimal( txtMinAmount.Text );
			model.enabled = rbStatus.SelectedValue=="1";
            model.timeOutDay = StringExt.ToInt(txtTimeoutDay.Text);
            // Overwrites the id with the hidden field's value, including on a newly created
            // record.
            model.id = StringExt.ToGuid( this.hfId.Value);
            model.areas = hfArea.Value;
			// Total minus getCount: a total of 100 with a getCount of 30 leaves 70.
			model.levelCount = model.totalCount - model.getCount;

            model.picture = this.txtPictureId.Text; 

			new DiscountService().Save(model);
			JscriptMsg( "操作成功！", "discount_list.aspx" );
		}


	}
}
