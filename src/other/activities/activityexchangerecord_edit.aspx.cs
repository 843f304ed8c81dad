/*
 * Shows the reward rows of one exchange setting, whose id comes from the query string, in four
 * repeaters: full-reduction, discount, cash amount and material. BindData uses one page size from
 * a cookie for all four lists. The first list pages by the "page" value and the other three share
 * "page1". GetCarNameById turns a car-type id into a name for display.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Web.UI;
using System;
using System.Collections.Generic;
using System.Web;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityexchangerecord_edit : ManagePage
    {
        /// <summary>
        /// 查询条件
        /// </summary>
        public string pageCode = "activityexchangerecord_edit";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public Guid query;
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, before the postback check, so query is always set before
            // BindData filters by it.
            query = DTRequest.GetQueryString("id").ToGuid();
            if (!IsPostBack)
            {
                if (!IsPostBack)
                {
                    BindData();
                }
            }
        }

        public void BindData()
        {
            int page = DTRequest.GetString("page").ToInt(1);
            int page1 = DTRequest.GetString("page1").ToInt(1);
            int pageSize = GetPageSize(10);
            Session[pageCode] = searchDic;

            // The full-reduction and discount lists are ordered by updateTime, while cash and
            // material below are ordered by createTime.
            var result = new ActivityExchangeManJianSettingService().Page(page, pageSize, query, "ORDER BY updateTime DESC");
           
            rptList.DataSource = result.Items;
            rptList.DataBind();

            var result1 = new ActivityExchangeDiscuntSettingService().Page(page1, pageSize, query, "ORDER BY updateTime DESC");

            rptList1.DataSource = result1.Items;
            rptList1.DataBind();

            var result2 = new ActivityExchangeAmountSettingService().Page(page1, pageSize, query, "ORDER BY createTime DESC");

            rptList2.DataSource = result2.Items;
            rptList2.DataBind();

            var result3 = new ActivityExchangeMaterialSettingService().Page(page1, pageSize, query, "ORDER BY createTime DESC");
            rptList3.DataSource = result3.Items;
            rptList3.DataBind();



        }

        public string GetCarNameById(object id)
        {
            // Guid.Parse throws on null or non-Guid text; an unknown car type returns null through
            // the ?. on the next line.
            var models = new CarTypeDictionaryService().GetModelById(Guid.Parse(id?.ToString()));

            return models?.name;
        }
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // The cookie is keyed by this page's own pageCode. Unparsable values and values of
            // zero or below give the default size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                    return pagesize;
            }
            return _default_size;
        }
    }
}
