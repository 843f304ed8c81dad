/*
 * Lets an admin pick worker types and send them to the area worker settings page. On first load it
 * lists every worker type from WorkerTypeDictionaryService as a checkbox. Types that already have
 * a push-area setting for the `city` query value are disabled and shown in red. On submit, the ids
 * of the ticked types are joined with commas and passed, together with the incoming `areaid`, to
 * the settings page.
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

namespace RENVENIX.Web.admin.other
{
    public partial class workertype_show : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The dictionary is bound only on the first GET. Postbacks rebuild the checkbox
                // items from view state, so the red marking and disabled state are not recomputed
                // when the button is clicked.
                List<WorkerTypeDictionary> SbcWorkTypes = new WorkerTypeDictionaryService().GetList().ToList();
                cartypenameslist.DataSource = SbcWorkTypes;
                cartypenameslist.DataTextField = "name";//设置显示名称
                cartypenameslist.DataValueField = "id";//设置编码值
                cartypenameslist.DataBind();

                foreach (var item in cartypenameslist.Items)
                {
                    // Every item value must parse as a Guid, because Guid.Parse throws otherwise.
                    // This runs one settings lookup per worker type.
                    var city = new WorkerPushAreaSettingService().GetModelByCarIdAndCity((Guid.Parse((item as ListItem).Value)), Request["city"]);
                    if (city != null)
                    {
                        (item as ListItem).Enabled = false;
                        (item as ListItem).Text = "<font   color='red'>" + (item as ListItem).Text + "</font>";
                    }
                }
            }
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            string carTypeIds = string.Empty;
            // Ticked items are joined in list order. For example, ids A and B build "A,B," and the
            // trim makes it "A,B". If nothing is ticked, an empty carTypeIds is sent.
            for (int i = 0; i < cartypenameslist.Items.Count; i++)
            {
                if (cartypenameslist.Items[i].Selected)
                {
                    carTypeIds += cartypenameslist.Items[i].Value + ",";
                }
            }
            carTypeIds = carTypeIds.TrimEnd(',');
            // The settings page lives in src/settings. Mono's Server.Transfer keeps the old request's Params (the settings page then
            // misses carTypeIds and ManagePage throws), so the browser is sent there, with the area it came from.
            Response.Redirect("../settings/areaWorker_settings.aspx?action=addcarTypeIds&carTypeIds=" + carTypeIds + "&areaid=" + Request["areaid"]);
        }
    }
}
