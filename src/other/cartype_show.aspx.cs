using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    /// <summary>
    /// Lets staff choose vehicle types for the city given in the query string. Types that already
    /// have a push-area setting for that city are shown disabled and marked red.
    /// </summary>
    public class cartype_show : ManagePage
    {
        protected HtmlForm form1;
        protected CheckBoxList cartypenameslist;
        protected Button btnTuresh;
        protected Button btnFalseh;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                List<CarTypeDictionary> info = new CarTypeDictionaryService().GetList().ToList();
                if (info != null)
                {
                    this.cartypenameslist.DataSource = info;
                    this.cartypenameslist.DataTextField = "name";
                    this.cartypenameslist.DataValueField = "id";
                    this.cartypenameslist.DataBind();
                    // 已经加入的车型无法修改
                    foreach (ListItem li in cartypenameslist.Items)
                    {
                        // Guid.Parse throws if a list value is not a GUID, so every vehicle type
                        // id must be a valid GUID.
                        CarPushAreaSetting model = new CarPushAreaSettingService().GetModelByCarIdAndCity(Guid.Parse(li.Value),Request["city"]);
                        if (model != null)
                        {
                            li.Enabled = false;
                            li.Text = "<font   color='red'>" + li.Text + "</font>";
                        }
                    }
                }
            }
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            string carTypeIds = string.Empty;
            // Disabled items cannot be selected, so only types not yet set up for the city are
            // gathered here.
            foreach (ListItem li in cartypenameslist.Items)
            {
                if (li.Selected)
                {
                    carTypeIds += li.Value + ",";
                }
            }
            carTypeIds = carTypeIds.TrimEnd(',');
            // The ids are sent comma-joined with no trailing comma. When nothing is selected,
            // carTypeIds is an empty string.
            // The settings page lives in src/settings. Mono's Server.Transfer keeps the old request's Params (the settings page then
            // misses carTypeIds and ManagePage throws), so the browser is sent there, with the area it came from.
            Response.Redirect("../settings/area_settings.aspx?action=addcarTypeIds&carTypeIds=" + carTypeIds + "&areaid=" + Request["areaid"]);
        }
    }
}
