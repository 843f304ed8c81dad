/*
 * Lists reminders a page at a time, newest first, showing one row per distinct content on each
 * page. The page number comes from the query string and the page size from a cookie that the size
 * box writes. GetAreaById is a helper that turns a value into a comma-terminated list of area
 * names.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class reminder_list : RENVENIX.Web.admin.ManagePage
    {
        protected HtmlForm form1;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;
        public string pageCode = "reminder_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            int num = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Stores the search dictionary in the session under the page code; the filter passed
            // to Page is a separate empty dictionary, so no filter is applied.
            Session[pageCode] = searchDic;
            Page<Reminder> page = new ReminderService().Page(num, pageSize, dictionary, "ORDER BY createTime DESC");
            // Grouping runs on a single page of results, so a notice spread over several pages can
            // show up once on each. The count passed to the pager is the total before grouping,
            // so every page of results stays reachable.
            page.Items = (from s in page.Items
                          group s by s.content).Select((IGrouping<string, Reminder> r) => r.First()).ToList();
            rptList.DataSource = page.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string text = Utils.CombUrlTxt("reminder_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, num, page.TotalItems, text, 8);
        }

        public string GetAreaById(object areaId)
        {
            string text = string.Empty;
            if (!string.IsNullOrEmpty(areaId?.ToString()))
            {
                // The given value is passed to GetListByContent; each matching record with a
                // non-empty area adds its city's name and a comma, and a city id with no match
                // adds only the comma.
                List<Reminder> listByContent = new ReminderService().GetListByContent(areaId.ToString());
                foreach (Reminder item in listByContent)
                {
                    if (item.area != "")
                    {
                        text = text + new AreaService().getModelByCityId(StringExt.ToInt(item.area))?.name + ",";
                    }
                }
            }
            return text;
        }

        private int GetPageSize(int _default_size)
        {
            int result;
            // The cookie value must parse as an integer above zero; with no cookie or a value such
            // as "0", the default size is used.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out result) && result > 0)
            {
                return result;
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int num;
            if (int.TryParse(txtPageNum.Text.Trim(), out num) && num > 0)
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", num.ToString(), 14400);
            }
            // The redirect drops the page parameter, so the list reopens on page 1 with the new
            // size.
            Response.Redirect("reminder_list.aspx");
        }
    }
}
