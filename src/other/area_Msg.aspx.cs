/*
 * Copies area settings from the area named by the query-string id to cities that have no area yet.
 * Page_Load reads the id on every request, so the save handler, which runs after it, can use it.
 * Cities come from the comma-separated list in txtAllCityid or, when that is empty, from the
 * single name in hfCity. Any exception from the lookups or the copy shows an alert.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class area_Msg : ManagePage
    {
        private string id = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"].Trim();
        }

        protected void btnSave_Click(object sender, EventArgs e)//保存
        {
            string cityName = this.hfCity.Value;//选中的城市名称
            string _id = id; //对应的Id
            try
            {
                string AllCityid = this.txtAllCityid.Text;
                // The list box takes precedence, and the hidden city field is used only when the
                // list is empty.
                if (string.IsNullOrEmpty(AllCityid))
                {
                    Area area = new AreaService().GetCityIdByName(cityName);
                    // A non-null result means the city already has an area, and it is left
                    // untouched. Only cities without one get a copy.
                    if (area == null)
                    {
                        City city = new CityService().GetCityByCityName(cityName);
                        Area arrea = new AreaService().GetModel(_id.ToGuid());
                        // The source area is reloaded by id, and its settings are copied under the
                        // city's name and id.
                        new AreaSettingsService().CopyAreaSetttingsByAreaId(arrea, city.name, city.id.ToString());
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(AllCityid))
                    {
                        // Example: "A,B" gives two names, each checked and copied separately, so
                        // if B throws after A was copied, A's copy stays in place.
                        string[] allCityname = AllCityid.Split(',');
                        for (int i = 0; i < allCityname.Length; i++)
                        {
                            Area area = new AreaService().GetCityIdByName(allCityname[i]);
                            if (area == null)
                            {
                                City city = new CityService().GetCityByCityName(allCityname[i]);
                                Area arrea = new AreaService().GetModel(_id.ToGuid());
                                new AreaSettingsService().CopyAreaSetttingsByAreaId(arrea, city.name, city.id.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "saveError", "alert('保存失败');", true);
            }
        }
    }
}
