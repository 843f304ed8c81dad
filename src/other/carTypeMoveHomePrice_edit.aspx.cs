/*
 * Edits one CityCarPrice record holding city-level vehicle fees. Page_Load fills the active area
 * names, ordered by cityId, and the active car types on every request. On first load it looks up
 * the record by the "id" query value, falls back to a blank one, and copies it into the textboxes
 * through Show. btnSubmit_Click reloads the record by the id kept in hfId, overwrites its fields
 * from the form and saves it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Content.Enums;

namespace RENVENIX.Web.admin.other
{
    public partial class carTypeMoveHomePrice_edit : ManagePage
    {
        public CityCarPrice model = new CityCarPrice();
        public List<string> areaList = new List<string>();
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();

        /// <summary>
        /// This runs before the postback check, so areaList and carDataInfo are filled on submits
        /// too.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //加载地区
            var areas = new AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId);
            foreach (var area in areas)
            {
                areaList.Add(area.name);
            }

            //加载车型信息
            carDataInfo = new CarTypeDictionaryService().GetCarListByStatus();

            if (!IsPostBack)
            {
                var id = DTRequest.GetString("id");
                model = new CityCarPriceService().GetModel(id.ToGuid());
                // A missing or unknown id yields a blank model, so the form opens with that
                // model's default values.
                if (model == null)
                {
                    model = new CityCarPrice();
                }
                Show();
            }
        }

        public void Show()
        {
            txtTitle.Text = model.remark;
            txtCarryFee.Text = model.carryFee.ToString();
            txtOver50.Text = model.over50.ToString();
            txtOverTimeFee.Text = model.overtimeFee.ToString();
            txtHelpFee.Text = model.driverHelpFee.ToString();
            txtDriverMoveFee.Text = model.driverMoveFee.ToString();
            txtFloorPrice.Text = model.floorPrice.ToString();
            txtDrirun.Text = model.dryRunFee.ToString();
            // The areas string goes into both hfArea and txtCityArr, but only txtCityArr is read
            // back on submit.
            hfArea.Value = model.areas;
            txtCityArr.Text = model.areas;
            hfId.Value = model.id.ToString();
            txtStopFee.Text = model.stopPrice.ToString();
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // hfId carries the id across the postback; when no record matches it, a new one is
            // built.
            var mode = new CityCarPriceService().GetModel(StringExt.ToGuid(hfId.Value));
            if (mode == null)
            {
                mode = new CityCarPrice();
            }
            mode.remark = txtTitle.Text;

            // decimal.Parse throws on empty or non-numeric text, so every fee box must hold a
            // number before submit.
            mode.driverHelpFee = decimal.Parse(txtHelpFee.Text);
            mode.driverMoveFee = decimal.Parse(txtDriverMoveFee.Text);
            mode.overtimeFee = decimal.Parse(txtOverTimeFee.Text);
            // The car code comes from the raw form field "selCar", not from a server control, and
            // int.Parse throws if that field is missing or not an integer.
            mode.carCode = int.Parse(DTRequest.GetString("selCar"));
            mode.over50 = decimal.Parse(txtOver50.Text);
            mode.carryFee = decimal.Parse(txtCarryFee.Text);
            mode.dryRunFee = decimal.Parse(txtDrirun.Text);
            mode.floorPrice = decimal.Parse(txtFloorPrice.Text);
            // createTime is set to the current time on every save, edits included.
            mode.createTime = DateTime.Now;
            mode.stopPrice = decimal.Parse(txtStopFee.Text);
            mode.areas = txtCityArr.Text;

            new CarTypePricetblService().Save(mode);

            JscriptMsg("操作成功！", "carTypeMoveHomePrice_list.aspx");
        }
    }
}
