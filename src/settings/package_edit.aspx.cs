/*
 * Edits a package record. Page_Load checks view rights, switches the page to read-only mode when
 * action is "look", and loads the active area names. On first load it fetches the package by the
 * query id, or uses a blank one, and Show copies it into text boxes, hidden fields and picture
 * previews. The submit handler refetches the package by the hidden id and refuses a changed title
 * that repeats within the chosen areas. It then writes the form back and saves, creating a new
 * package when none matched.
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
	using System.Web.UI
.HtmlControls;
	using System.Collections.Generic;
	using RENVENIX.Content.Model;
	using RENVENIX.Content.Service;
	using RENVENIX.Common;

	public partial class package_edit : ManagePage
	{
		public Package model = new Package();
        public List<string> areaList = new List<string>();
		public string action = "";
        public string imgCar = string.Empty;
        public string imgCar2 = string.Empty;
        public string imgCar3 = string.Empty;

		protected void Page_Load( object sender,EventArgs e )
        {
            ChkAdminLevel("package_list", DTEnums.ActionEnum.View.ToString());
            this.action = DTRequest.GetString("action");

            // Look mode hides the submit button and disables only the title and price boxes.
            if (this.action == "look")
			{
                btnSubmit.Visible = false;
                this.txtPrice.Enabled = false;
                this.txtTitle.Enabled = false;
            }

            this.areaList = new AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId).Select(m => m.name).ToList();
			if( !Page.IsPostBack )
			{
				string id = DTRequest.GetString( "id" );

				// StringExt.ToGuid converts the query id before the lookup, and a null result
				// falls back to an empty Package, so Show always has a model.
				model = new PackageService().GetPackage(StringExt.ToGuid(id));
                if (model == null)
                {
                    model = new Package();
                }
                this.Show();
			}
		}

		public void Show()
		{


			txtTitle.Text = model.name;
			txtDesc2B.Text = model.desc2b;
			txtDesc2C.Text = model.desc2c;
            txtPrice.Text = model.price.ToString();
            txtSortId.Text = model.sortid.ToString();
            txtGroupName.Text = model.groupName;
            txtGroupDesc1.Text = model.groupDesc1;
            txtGroupDesc2.Text = model.groupDesc2;
            txtGroupNameDesc.Text = model.groupNameDesc;
            txtUnitName.Text = model.UnitName;
            ddlTarget.SelectedValue = model.TargetPeople.ToString();

			hfArea.Value = model.areas;


			hfId.Value = model.id.ToString();

            this.hfControlType.Value = model.ControlType.ToString();
            this.hfcaltype.Value = model.moveHomeType.ToString();
            this.hfOrderShow.Value = model.OrderEstimateShow.ToString();


            // Each picture id is rendered as preview HTML into a public field, while the raw ids
            // go into the text boxes below, which are what submit saves.
            this.imgCar = GetPictureHtml(model?.ImgGroup1,0);
            this.imgCar2 = GetPictureHtml(model?.ImgGroup2, 0);
            this.imgCar3 = GetPictureHtml(model?.ImgPackage, 0);

            this.txtGroupName2.Text = model.groupName2;

            this.txtPictureId.Text = model.ImgGroup1;
            this.txtPictureId2.Text = model.ImgGroup2;
            this.txtPictureId3.Text = model.ImgPackage;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Package model = new PackageService().GetPackage(StringExt.ToGuid(this.hfId.Value));
            if (model == null)
            {
                model = new Package();
            }
            
            bool ber = false;
            //标题变化
            if (model.name != txtTitle.Text.Trim())
            {
                ber = new PackageService().IsRepeatTitleInSameArea(txtTitle.Text, this.hfArea.Value);
            }
            if (ber)
            {
                JscriptMsg("在关联地区的城市中标题不能重复！", "");
                // Returns before any field is assigned, so nothing is saved.
                return;
            }

            model.areas = hfArea.Value;
            model.desc2b = txtDesc2B.Text.Trim();
            model.desc2c = txtDesc2C.Text.Trim();
            // Convert.ToDecimal, Convert.ToInt32 and int.Parse below throw on empty or non-numeric
            // text, which ends the request before Save.
            model.price = Convert.ToDecimal(txtPrice.Text);
            model.sortid = Convert.ToInt32(txtSortId.Text);
            model.name = txtTitle.Text.Trim();
            model.ControlType = StringExt.ToInt(controlType.Value);
            model.OrderEstimateShow = StringExt.ToInt(orderShow.Value);
            model.groupName = txtGroupName.Text;
            model.groupDesc1 = txtGroupDesc1.Text;
            model.groupDesc2 = txtGroupDesc2.Text;

            model.groupNameDesc = txtGroupNameDesc.Text;
            model.UnitName = txtUnitName.Text;
            model.moveHomeType = int.Parse(this.caltype.Value);

            model.ImgGroup1 = this.txtPictureId.Text;
            model.ImgGroup2 = this.txtPictureId2.Text;
            model.ImgPackage = this.txtPictureId3.Text;
            model.groupName2 = txtGroupName2.Text;

            model.TargetPeople = StringExt.ToInt(this.ddlTarget.SelectedValue);
            new PackageService().Save(model);
            JscriptMsg("操作成功！", "package_list.aspx");
        }
	}
}
