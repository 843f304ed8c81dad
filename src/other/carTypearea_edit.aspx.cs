/*
 * Edits the pairing of a car type with an area and creates the records when they don't exist yet.
 * Every request rebuilds the list of available area names, ordered by city id. The first load
 * reads the "id" query value, loads that area setting and the car type it points to, and copies
 * both into the form through Show. On submit, btnSubmit_Click finds or creates both records and
 * checks that the name is unique and that an area was picked. It then saves the car type first and
 * the area setting second, so the setting can take the type's id.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class carTypearea_edit : ManagePage
    {
        /// <summary>
        /// These fields are refilled only on the first load. On a postback they stay as fresh empty
        /// objects, and the submit handler reads the form controls instead.
        /// </summary>
        public CarTypeDictionary model = new CarTypeDictionary();
        public CarAreaSetting carAreaModel = new CarAreaSetting();
        /// <summary>
        /// Filled on every request, postbacks included, so the area names are there whether or not
        /// the form is being shown for the first time.
        /// </summary>
        public List<string> areaList = new List<string>();
        public string id = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            var lstArea = new AreaService().GetList().Where(m => m.status == (long)ENStatus.Available).OrderBy(m => m.cityId);
            foreach (var item in lstArea)
            {
                areaList.Add(item.name);
            }
            if (!IsPostBack)
            {
                id = RENVENIX.Common.DTRequest.GetString("id");
                // A missing or unknown id leaves carAreaModel null, and the type lookup then runs
                // with Guid.Empty. If no type comes back, an empty CarTypeDictionary is used so
                // Show can still read its properties.
                carAreaModel = new CarAreaSettingService().GetModel(id.ToGuid());
                Guid carTypeId = carAreaModel == null ? Guid.Empty : carAreaModel.carTypeId;
                model = new CarTypeDictionaryService().GetModel(carTypeId);
                if (model == null)
                {
                    model = new CarTypeDictionary();
                }
                Show();
            }
        }
        public void Show()
        {
            txtTitle.Text = model.name;
            // With no setting loaded, the null-conditional gives null and the sort box is left
            // empty.
            txtSort.Text = carAreaModel?.sortId.ToString();
            // areaId holds a city id, since submit stores area.cityId in it, so the area is looked
            // up by city id. hfArea gets its name for display, and hfId gets the area's own id,
            // which submit reads back.
            hfArea.Value = new AreaService().GetAreaByCityId(carAreaModel?.areaId)?.name;
            hfId.Value = new AreaService().GetAreaByCityId(carAreaModel?.areaId)?.id.ToString();
            litPicture.Text = GetPictureHtml(model.picture, 0);
            txtPictureId.Text = model.picture;
            txtcapacity.Text = model.capacity.ToString();
            txtLength.Text = model.length.ToString();
            txtWidth.Text = model.width.ToString();
            txtHeight.Text = model.height.ToString();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // An existing type or setting with this name in the chosen area is updated, else the
            // one being edited. Otherwise a new record is created below.
            CarAreaSetting carTypeArea = new CarAreaSettingService().GetModelByAreaIdAndName(hfId.Value.ToGuid(), txtTitle.Text) ?? new CarAreaSettingService().GetModel(RENVENIX.Common.DTRequest.GetString("id").ToGuid());
            CarTypeDictionary carType = new CarTypeDictionaryService().GetModelByAreaIdAndName(hfId.Value.ToGuid(), txtTitle.Text) ?? (carTypeArea == null ? null : new CarTypeDictionaryService().GetModel(carTypeArea.carTypeId));
            var lstArea = new CarTypeDictionaryService().GetList();
            // Takes the highest existing code. For example, codes 3, 7 and 5 give 7, so a newly
            // created type gets code 8.
            var result = lstArea.OrderByDescending(tempdata => tempdata.code).Select(tempdata => tempdata.code).Take(1).FirstOrDefault();
            if (carType == null)
            {
                carType = new CarTypeDictionary()
                {
                    insertTime = DateTime.Now,
                    code = Convert.ToInt32(result.ToString()) + 1,
                };
            }
            if (carTypeArea == null)
            {
                carTypeArea = new CarAreaSetting()
                {
                    insertTime = DateTime.Now,
                };
            }
            bool isRepeat = false;
            // The uniqueness check runs only when the name differs from the loaded type's name.
            // Saving an existing type under its unchanged name therefore passes.
            if (carType.name != txtTitle.Text)
            {
                isRepeat = new CarTypeDictionaryService().IsRepeatTitle(txtTitle.Text);
            }
            if (isRepeat)
            {
                JscriptMsg("名称不能重复！", "");
                return;
            }
            // hfId must name an existing area. Otherwise nothing is saved and the user is asked to
            // pick an area.
            var area = new AreaService().GetModel(hfId.Value.ToGuid());
            if (area == null)
            {
                JscriptMsg("请选择区域！", "");
                return;
            }
            carType.name = txtTitle.Text;
            carType.length = Convert.ToDecimal(txtLength.Text);
            carType.width = Convert.ToDecimal(txtWidth.Text);
            carType.height = Convert.ToDecimal(txtHeight.Text);
            carType.capacity = Convert.ToDecimal(txtcapacity.Text);
            carType.picture = txtPictureId.Text;
            carType.updateTime = DateTime.Now;
            new CarTypeDictionaryService().Save(carType);
            // The setting stores the area's city id, not the area's own id. Show relies on this
            // when it looks up by city id.
            carTypeArea.areaId = area.cityId.ToString();
            // carType.id is read only after Save, so a newly created type's id is linked if Save
            // assigns one. The status is reset to 0 on every save.
            carTypeArea.carTypeId = carType.id;
            carTypeArea.status = 0;
            carTypeArea.sortId = Convert.ToInt32(txtSort.Text);
            carTypeArea.updateTime = DateTime.Now;
            new CarAreaSettingService().Save(carTypeArea);
            JscriptMsg("操作成功！", "../settings/carTypearea_list.aspx");
        }
    }
}
