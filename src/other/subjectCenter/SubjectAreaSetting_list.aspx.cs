/*
 * Shows a paged list of city and car-type question pairings, with helpers that turn ids into
 * names, counts and a numbered content summary for each row. BindData pages through
 * V_SubjectAreaInfoService with an empty filter, taking the page index from the query string and
 * the page size from a per-page cookie.
 */
using System;
using System.Collections.Generic;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class SubjectAreaSetting_list : ManagePage
    {
        public string pageCode = "SubjectAreaSetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<V_SubjectAreaInfo> V_SubjectAreaInfoList = new List<V_SubjectAreaInfo>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            //当前分页
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            // This local dictionary shadows the field and stays empty, so Page receives no
            // filters. The session line below stores the field's dictionary, which is empty as
            // well.
            Dictionary<string, string> searchDic = new Dictionary<string, string>();

            Session[pageCode] = this.searchDic;

            List<V_SubjectAreaInfo> list = new V_SubjectAreaInfoService().Page(pageIndex, pageSize, searchDic,"");
            int totalCount = new V_SubjectAreaInfoService().GetTotalCount();
            rptList.DataSource = list;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();

            string linkWebForm = Utils.CombUrlTxt("SubjectAreaSetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, totalCount, linkWebForm, 8);
        }
        /// <summary>
        /// Returns null rather than throwing when no area matches the city id; GetCarsName works
        /// the same way.
        /// </summary>
        public string GetAreaName(int id)
        {
            var model = new AreaService().getModelByCityId(id);
            return model?.name;
        }
        public string GetCarsName(Guid id)
        {
            var model = new CarTypeDictionaryService().GetModel(id);
            return model?.name;
        }
        /// <summary>
        /// Guid.Parse throws if id is not GUID text, and a null areaId or id throws at ToString.
        /// </summary>
        public int GetCount(object areaId,object id)
        {
            return new SubjectAreaSettingService().GetCountByAreaIdAndCarTypeId(areaId.ToString(),Guid.Parse(id.ToString()));
        }
        /// <summary>
        /// Builds numbered text with one line per row. For example, rows "a" and "b" give
        /// "1:a\r\n2:b\r\n", and no rows give an empty string. The third argument is passed as the
        /// string "2".
        /// </summary>
        public  string GetContent(object areaId, object id)
        {
            var list= new V_SubjectAreaInfoService().GetListByAearIdAndCarTypeId(areaId.ToString(), Guid.Parse(id.ToString()),2.ToString());
            string str ="";
            int i = 1;
            foreach (V_SubjectAreaInfo v_S in list)
            {
                str = str + i + ":" + v_S.content + "\r\n";
                i++;
            }
            return str;
        }

        /// <summary>
        /// Missing, unparsable or non-positive cookie values fall back to the default of 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            if (Int32.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
                if (pagesize > 0)
                    return pagesize;
            return _default_size;
        }

        /// <summary>
        /// Stores only a positive page size, then reloads the list so BindData reads the new size.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageSize;
            if (Int32.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("SubjectAreaSetting_list.aspx");
        }
    }
}
