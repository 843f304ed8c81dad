/*
 * Admin edit page for a car type record and its links to feature dictionary entries and packages.
 * Page_Load checks view rights and collects the names of active car types into areaList on every
 * request. On the first request it binds the feature and package checkbox lists and loads the
 * record by the "id" query value. Show then fills the form and checks the boxes of stored links.
 * On submit the handler copies the form onto the record and saves it. SaveCarTypeFeature then adds
 * or removes one link per list item and keeps isCanServicesItem in step with the package links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common;
using RENVENIX.Common.Authority;

namespace RENVENIX.Web.admin.other
{
    public partial class cartype_edit : ManagePage
    {
        #region 赋值
        /// <summary>
        /// Filled only on the first load; Show reads it and returns early when it is null.
        /// </summary>
        CarTypeDictionary model = null;
        public List<Package> packlist = new List<Package>();
        /// <summary>
        /// Public lists hold the bound dictionaries and the current links, so the page markup can
        /// read them after Show.
        /// </summary>
        public List<CarTypeFeatureDictionary> CarTypeFeatureDictionaryList = new List<CarTypeFeatureDictionary>();
        public List<CarTypePackage> carPackageId = new List<CarTypePackage>();
        public List<CarTypeFeature> carFeaturedic = new List<CarTypeFeature>();
        public string action = "";
        public string id;
        public string imgCar = string.Empty;
        public string imgCar2 = string.Empty;
        /// <summary>
        /// Names of car types with status 1 in code order, rebuilt on every request, postbacks
        /// included.
        /// </summary>
        public List<string> areaList = new List<string>();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first on every request, so the permission check comes before any data is read
            // or saved.
            ChkAdminLevel("cartype_list", DTEnums.ActionEnum.View.ToString());
            //车型分类
            var dict = new CarTypeDictionaryService().GetList().Where(m => m.status == 1).OrderBy(m => m.code);
            foreach (var item in dict)
            {
                areaList.Add(item.name);
            }

            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            // Binding only on the first request keeps the user's checkbox choices on postback;
            // SaveCarTypeFeature reads those choices from the same lists.
            if (!IsPostBack)
            {
                Bindata();

                model = new RENVENIX.Content.Service.CarTypeDictionaryService().GetModel(StringExt.ToGuid(id));
                if (model == null)
                {
                    model = new CarTypeDictionary();
                }

                Show();
            }
        }
        private void Bindata()
        {
            // The feature and package lists must be bound before Show, because Show selects items
            // by their values.
            CarTypeFeatureDictionaryList = new RENVENIX.Content.Service.CarTypeFeatureDictionaryService().GetList();

            remarksCont.DataSource = CarTypeFeatureDictionaryList;
            remarksCont.DataTextField = "featureName";
            remarksCont.DataValueField = "id";
            remarksCont.DataBind();
            packlist = new RENVENIX.Content.Service.PackageService().GetList();

            serverContent.DataSource = packlist;
            serverContent.DataTextField = "name";
            serverContent.DataValueField = "id";
            serverContent.DataBind();
        }

        #region 显示数据
        //显示实体
        public void Show()
        {
            if (model == null) return;
            // The hidden field carries remorks2 through the form, and submit writes it back
            // unchanged unless client code alters it.
            hfArea.Value = model.remorks2;
            txtTitle.Text = model.name;
            txtCapacity.Text = model.capacity.ToString();
            txtLength.Text = model.length.ToString();
            txtHeight.Text = model.height.ToString();
            txtWidth.Text = model.width.ToString();
            txtPictureId.Text = model.picture;
            txtPictureId2.Text = model.picture1;
            txtCardName.Text = model.cardName;
            txtMoveHomeLenth.Text = model.moveHomeLenth;
            imgCar = GetPictureHtml(model?.picture, 0);
            imgCar2 = GetPictureHtml(model?.picture1, 0);

            txtServerInstration.InnerText = model.content;
            txtstandardContent.InnerText = model.serverDesc;

            txtMinPerson.Text = model.CanServicesMinPeopleCount.ToString();
            txtMaxPerson.Text = model.CanServicesMaxPeopleCount.ToString();
            txtStandPerson.Text = model.CanServicesDefaultPeopleCount.ToString();

            txtSpecialGroup.Text = model.sortId.ToString();
            // SelectedValue must equal an existing item value, or ASP.NET throws when the list has
            // items.
            ddlCarGoup.SelectedValue = model.specialCarGroup;
            // The boolean is stored as "1" or "0" in the dropdown and read back the same way at
            // submit.
            ddlShowLen.SelectedValue = model.IsShowLength ? "1" : "0";

            txtMinValue.Text = model.minPushValue.ToString();
            txtMaxValue.Text = model.maxPushValue.ToString();
            // A null description leaves the text box empty, because TextBox.Text returns "" after
            // being set to null.
            txtCapatityDesc.Text = model.capacityDesc?.ToString();
            txtSizeDesc.Text = model.sizeDesc?.ToString();
            txtHeightDesc.Text = model.heightDesc?.ToString();
            txtLengthDesc.Text = model.lengthDesc?.ToString();

            txtSpecialTitle.Text = model.specialCarTitle?.ToString();
            txtSpecialDesc.Text = model.specialCarDesc?.ToString();
            txtSpecialTitle2.Text = model.specialCarTitle2?.ToString();
            txtSpecialDesc2.Text = model.specialCarDesc2?.ToString();

            ddlNeedCarNo.SelectedValue = model.IsNeedCarNo ? "1" : "0";


            // A record whose id is Guid.Empty skips both link lookups, so no boxes are checked.
            if (model.id.ToString() != Guid.Empty.ToString())
            {
                carFeaturedic = new RENVENIX.Content.Service.CarTypeFeatureService().getFeatureListByCarId(model.id.ToString());
                carPackageId = new RENVENIX.Content.Service.CarTypePackageService().getPackageListByCarId(model.id.ToString());
            }

            //特征
            foreach (var item in carFeaturedic)
            {
                // Every stored link is matched against every list item by id string, so the work
                // grows as links times items. Items with no link keep their unchecked state.
                for (int i = 0; i < remarksCont.Items.Count; i++)
                {
                    if (remarksCont.Items[i].Value.Equals(item.carTypeFeatureDictionaryId.ToString()))
                    {
                        remarksCont.Items[i].Selected = true;
                    }
                }
            }

            //套餐
            foreach (var item in carPackageId)
            {
                for (int i = 0; i < serverContent.Items.Count; i++)
                {
                    if (serverContent.Items[i].Value.Equals(item.packageId.ToString()))
                    {
                        serverContent.Items[i].Selected = true;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 提交
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            //封装车型信息
            string id = DTRequest.GetString("id");
            CarTypeDictionary carType = new RENVENIX.Content.Service.CarTypeDictionaryService().GetModel(StringExt.ToGuid(id));
            var aa = (new RENVENIX.Content.Service.CarTypeDictionaryService()).GetList();
            // The largest stored code is taken; with codes 2, 9 and 4 it is 9.
            var code = aa.OrderByDescending(tempdata => tempdata.code).Select(tempdata => tempdata.code).Take(1).FirstOrDefault();
            if (carType == null)
            {
                carType = new CarTypeDictionary();
                carType.updateTime = null;
                // Only a new record gets a code, here 9 + 1 = 10, so existing records keep theirs.
                carType.code = Convert.ToInt32(code.ToString()) + 1;
            }
            else
            {
                carType.updateTime = DateTime.Now;
            }
            carType.name = txtTitle.Text;
            carType.remorks2 = hfArea.Value;
            // Convert.ToDecimal throws FormatException on empty or invalid text, which stops the
            // handler before anything is saved.
            carType.capacity = Convert.ToDecimal(txtCapacity.Text);
            carType.length = Convert.ToDecimal(txtLength.Text);
            carType.width = Convert.ToDecimal(txtWidth.Text);
            carType.height = Convert.ToDecimal(txtHeight.Text);
            // insertTime is set here for both new and existing records, so each save overwrites
            // it.
            carType.insertTime = DateTime.Now;
            carType.picture = txtPictureId.Text;
            carType.picture1 = txtPictureId2.Text;

            carType.cardName = txtCardName.Text;

            carType.CanServicesMinPeopleCount = int.Parse(txtMinPerson.Text);
            carType.CanServicesMaxPeopleCount = int.Parse(txtMaxPerson.Text);
            carType.CanServicesDefaultPeopleCount = int.Parse(txtStandPerson.Text);
            carType.content = txtServerInstration.InnerText;
            carType.serverDesc = txtstandardContent.InnerText;

            carType.sortId = int.Parse(txtSpecialGroup.Text);
            carType.moveHomeLenth = txtMoveHomeLenth.Text;
            carType.specialCarGroup = ddlCarGoup.SelectedValue;
            carType.IsShowLength = ddlShowLen.SelectedValue == "1" ? true : false;
            carType.minPushValue = Convert.ToDecimal(txtMinValue.Text);
            carType.maxPushValue = Convert.ToDecimal(txtMaxValue.Text);
            carType.capacityDesc = txtCapatityDesc.Text;
            carType.sizeDesc = txtSizeDesc.Text;
            carType.heightDesc = txtHeightDesc.Text;
            carType.lengthDesc = txtLengthDesc.Text;

            carType.specialCarTitle = txtSpecialTitle.Text;
            carType.specialCarDesc = txtSpecialDesc.Text;
            carType.specialCarTitle2 = txtSpecialTitle2.Text;
            carType.specialCarDesc2 = txtSpecialDesc2.Text;
            carType.IsNeedCarNo = ddlNeedCarNo.SelectedValue == "1" ? true : false;

            // The record is saved before its links, because SaveCarTypeFeature writes link rows
            // for an id it reads back from the service.
            new RENVENIX.Content.Service.CarTypeDictionaryService().Save(carType);
            SaveCarTypeFeature(carType);
        }

        /// <summary>
        /// 保存关联关系
        /// </summary>
        private void SaveCarTypeFeature(CarTypeDictionary carType)
        {
            // Link rows use the id returned by GetModelId, not carType.id.
            var temId = new RENVENIX.Content.Service.CarTypeDictionaryService().GetModelId().id;

            // Every feature item is visited. A checked item is passed to UpdateCarTypeFeature and
            // an unchecked item has its link deleted, so the stored links follow the checkboxes.
            foreach (ListItem item in remarksCont.Items)
            {
                CarTypeFeature carFeature = new CarTypeFeature();
                carFeature.carTypeFeatureDictionaryId = StringExt.ToGuid(item.Value);
                carFeature.carTypeDictionaryId = temId;

                if (item.Selected)
                {
                    new RENVENIX.Content.Service.CarTypeFeatureService().UpdateCarTypeFeature(carFeature);
                }
                else if (!item.Selected)
                {
                    new RENVENIX.Content.Service.CarTypeFeatureService().deleteCarFeatureById(carFeature.carTypeDictionaryId, carFeature.carTypeFeatureDictionaryId);
                }
            }

            foreach (ListItem item in serverContent.Items)
            {
                CarTypePackage carPackage = new CarTypePackage();
                carPackage.packageId = StringExt.ToGuid(item.Value);
                carPackage.carTypeDictionaryId = temId;


                // Each checked package sets isCanServicesItem to 1 and saves the record again, so
                // three checked packages mean three saves.
                if (item.Selected)
                {
                    carType.isCanServicesItem = 1;
                    new RENVENIX.Content.Service.CarTypePackageService().updateCarPackageDictionary(carPackage);
                    new CarTypeDictionaryService().Save(carType);
                }
                else if (!item.Selected)
                {
                    // After an unchecked package's link is deleted, the flag drops to 0 only when
                    // getPackageModelByCarId finds no remaining link for temId. For example, with
                    // packages A, B and C where only A is checked, A saves the flag as 1. Deleting
                    // B and C still leaves A's link, so the flag stays 1.
                    new RENVENIX.Content.Service.CarTypePackageService().deleteCarPackageDictionaryById(carPackage.carTypeDictionaryId, carPackage.packageId);
                    var temPackageModel = new RENVENIX.Content.Service.CarTypePackageService().getPackageModelByCarId(temId);
                    if (temPackageModel == null)
                    {
                        carType.isCanServicesItem = 0;
                        new CarTypeDictionaryService().Save(carType);
                    }
                }
            }
            // Shown after all link changes, then the browser moves to the list page.
            JscriptMsg("保存成功！", "cartype_list.aspx");
        }
    }
}
