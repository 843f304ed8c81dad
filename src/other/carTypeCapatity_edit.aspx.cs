/*
 * Edit form for a car-type capacity record identified by the id query value. On first load it
 * fills the car-type dropdown from active dictionary entries. When a record exists for the id, it
 * copies that record's fields into the inputs; otherwise the form stays blank. The submit handler
 * reloads the record by the same id, or starts a new one, copies every input back, saves it and
 * then redirects to the capacity list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class carTypeCapatity_edit : ManagePage
    {
        private CarTypeCapitity model = null;
        public List<Package> packlist = new List<Package>();
        public List<CarTypeFeatureDictionary> CarTypeFeatureDictionaryList = new List<CarTypeFeatureDictionary>();
        public List<CarTypePackage> carPackageId = new List<CarTypePackage>();
        public List<CarTypeFeature> carFeaturedic = new List<CarTypeFeature>();
        public string id = "";
        public string action = "";
        public string imgCar = string.Empty;//车型有图片
        public string imgCar2 = string.Empty;//车型无图片
        public List<string> areaList = new List<string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            if (!IsPostBack)
            {
                // Only entries with status 1 are offered, in code order. Each option's value is
                // the code, which submit parses back into an int.
                var result = new CarTypeDictionaryService().GetList().Where(m => m.status == 1).OrderBy(m => m.code);
                foreach (var item in result)
                {
                    selArea.Items.Add(new ListItem(item.name, item.code.ToString()));
                }
                model = new CarTypeCapitityService().GetModel(StringExt.ToGuid(id));
                if (model == null)
                    model = new CarTypeCapitity();
                else if (model != null)
                {
                    txtTitle.Text = model.name;
                    txtCapacity.Text = model.capacity.ToString();
                    txtLength.Text = model.length.ToString();
                    txtHeight.Text = model.height.ToString();
                    // The width box maps to the size field, both here and on submit.
                    txtWidth.Text = model.size.ToString();
                    // Status and the minimum people count are stored as dropdown indexes, so
                    // reordering those options changes what the stored values mean.
                    selOrderTypes.SelectedIndex = model.status;
                    selArea.Value = model.code.ToString();
                    selShowLength.SelectedIndex = model.CanServicesMinPeopleCount;
                    txtServerInstration.Value = model.lengthlist;

                }
            }
        }


        #region 提交
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string _id = DTRequest.GetString("id");
            // The record is fetched again instead of reusing the field set in Page_Load, because
            // page fields are not kept across postbacks and Page_Load skips loading on postback.
            CarTypeCapitity model = new CarTypeCapitityService().GetModel(_id.ToGuid());

            if (model == null)
                model = new CarTypeCapitity();
            model.name = txtTitle.Text;
            model.remorks2 = hfArea.Value;
            model.capacity = txtCapacity.Text;
            model.length = txtLength.Text;
            model.size = txtWidth.Text;
            model.height = txtHeight.Text;
            // insertTime is reset on every save, so an edited record moves to the top of the
            // capacity list, which sorts by insertTime descending.
            model.insertTime = DateTime.Now;
            model.content = txtServerInstration.InnerText;
            model.status = selOrderTypes.SelectedIndex;
            model.CanServicesMinPeopleCount = selShowLength.SelectedIndex;
            // int.Parse throws if the selected value is not numeric. The values come from the
            // dictionary codes added in Page_Load.
            model.code = int.Parse(selArea.Value);
            // The same textarea feeds both content (its inner text) and lengthlist (its value).
            model.lengthlist = txtServerInstration.Value;
            new CarTypeCapitityService().Save(model);
            JscriptMsg("保存成功！", "cartypeCapatity_list.aspx");

        }
        #endregion
    }
}
