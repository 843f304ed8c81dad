/*
 * Edits one CarTypePricetbl record: day, hour and per prices, start-mileage pricing, and driver
 * help, move and hand fees in two variants each. Page_Load loads the active areas and car types on
 * every request, and on first load fetches the record named by the "id" query value, or a blank
 * one, and copies it into the form through Show. btnSubmit_Click looks the record up again by
 * hfId, overwrites every field from the form and saves it.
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
    public partial class carTypePrice_edit : ManagePage
    {
        public CarTypePricetbl model = new CarTypePricetbl();
        public List<string> areaList = new List<string>();
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();

        /// <summary>
        /// This runs before the postback check, so areaList and carDataInfo are available on
        /// submits as well.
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
                // A missing or unknown id gives a blank record, so the same page also serves for
                // creating one.
                model = new CarTypePricetblService().GetModel(id.ToGuid());
                if (model == null)
                {
                    model = new CarTypePricetbl();
                }
                Show();
            }
        }

        public void Show()
        {
            // Sku is shown in txtTitle and Remark in txtSort, and submit maps them back the same
            // way.
            txtTitle.Text = model.Sku;

            txtDayPrice.Text = model.dayPrice.ToString();
            txtHourPrice.Text = model.hourPrice.ToString();
            txtPerPrice.Text = model.perPrice.ToString();

            txtHelpFee.Text = model.driverHeplFee.ToString();
            txtOverDistance.Text = model.overStartMileagePrice.ToString();
            txtStartPrice.Text = model.startMileagePrice.ToString();
            txtStartKm.Text = model.startMileage.ToString();
            txtDrirun.Text = model.driRunFee.ToString();

            // City is kept only in hfArea, and submit reads it back from there, so the saved city
            // is whatever hfArea holds at postback.
            hfArea.Value = model.City;
            hfId.Value = model.Id.ToString();

            txtHelpFee2.Text = model.driverHelpFee2.ToString();
            txtDriverMove.Text = model.driverMoveFee.ToString();
            txtDriverMove2.Text = model.driverMoveFee2.ToString();
            txtGiveHand.Text = model.driverGiveHand.ToString();
            txtGiveHand2.Text = model.driverGiveHand2.ToString();

            txtSort.Text = model.Remark;
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // hfId carries the id across the postback. Only a newly built record gets CreateTime,
            // so edits keep their original creation time.
            var mode = new CarTypePricetblService().GetModel(StringExt.ToGuid(hfId.Value));
            if (mode == null)
            {
                mode = new CarTypePricetbl();
                mode.CreateTime = DateTime.Now;
            }
            mode.Sku = txtTitle.Text;

            mode.dayPrice = decimal.Parse(txtDayPrice.Text);
            mode.hourPrice = decimal.Parse(txtHourPrice.Text);
            mode.perPrice = decimal.Parse(txtPerPrice.Text);
            // The car code is read from the raw form field "selCar", and int.Parse throws if that
            // field is missing or not an integer.
            mode.CarCode = int.Parse(DTRequest.GetString("selCar"));

            // Each decimal.Parse throws on empty or non-numeric text, so all fee boxes must hold
            // numbers before the save is reached.
            mode.driverHeplFee = decimal.Parse(txtHelpFee.Text);
            mode.overStartMileagePrice = decimal.Parse(txtOverDistance.Text);
            mode.startMileagePrice = decimal.Parse(txtStartPrice.Text);
            mode.startMileage = decimal.Parse(txtStartKm.Text);
            mode.driRunFee = decimal.Parse(txtDrirun.Text);
            mode.City = hfArea.Value;

            mode.driverHelpFee2 = decimal.Parse(txtHelpFee2.Text);
            mode.driverMoveFee = decimal.Parse(txtDriverMove.Text);
            mode.driverMoveFee2 = decimal.Parse(txtDriverMove2.Text);
            mode.driverGiveHand = decimal.Parse(txtGiveHand.Text);
            mode.driverGiveHand2 = decimal.Parse(txtGiveHand2.Text);

            mode.Remark = txtSort.Text;

            new CarTypePricetblService().Save(mode);

            // JscriptMsg receives the list page as its target once the save call returns.
            JscriptMsg("操作成功！", "carTypePrice_list.aspx");
        }
    }
}
