/*
 * Shows a paged list of member VIP items, newest first, with the page size kept in a cookie. On
 * the first request, BindData takes the page number from the query string and the size from
 * GetPageSize. It binds one page of item view rows to the repeater and builds the pager from the
 * total count. GetCityNameById and GetCarNameById turn an item id into comma-joined names, listing
 * each distinct area or car type once. txtPageNum_TextChanged saves a new size to the cookie and
 * redirects, so that the next load reads the size back.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public class memberitemsetting_list : ManagePage
    {
        protected HtmlForm form1;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

        #region 页面变量
        public string pageCode = "memberitemsetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        #endregion 页面变量
        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindData();
            }
        }

        #endregion 页面加载

        #region 数据绑定和分页


        /// <summary>
        /// 页面初始化数据
        /// </summary>
        public void BindData()
        {
            int _page = RENVENIX.Common.StringExt.ToInt(DTRequest.GetString("page"), 1);
            int _size = GetPageSize(10);
            // The dictionary stays empty, so Page1 gets no filter and pages through all items.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            #region 保存数据缓存


            Session[pageCode] = searchDic;
            #endregion 保存数据缓存
            List<V_UserVipItemSetting> itemList = new V_UserVipItemSettingService().Page1(_page, _size, dic, " ORDER BY createTime DESC ");
            // The count is also unfiltered, which matches the unfiltered page query it is paired
            // with.
            int itemCount = new V_UserVipItemSettingService().GetCount();
            rptList.DataSource = itemList;
            rptList.DataBind();
            txtPageNum.Text = _size.ToString();

            #region 分页数据
            // The page URL holds a placeholder, and the pager builds each page link from it.
            string pageUrl = Utils.CombUrlTxt("memberitemsetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, itemCount, pageUrl, 8);
            #endregion
        }

        #endregion

        /// <summary>
        /// 获取城市
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCityNameById(object id)
        {
            List<CurrentClass> citylist = new List<CurrentClass>();
            //根据userVIPSettingItemId查询setting表
            List<UserVIPSetting> list = new UserVIPSettingService().GetListByItemId(id?.ToString());
            // Only the first row is kept for each area. For example, rows (A,car1), (A,car2) and
            // (B,car1) leave A and B, so no area name is repeated.
            list = list.GroupBy(s => s.areaId).Select(r => r.First()).ToList();
            var areastrng = string.Empty;
            var areaIdString = string.Empty;
            foreach (UserVIPSetting setting in list)
            {
                CurrentClass model = new CurrentClass();
                model.areaId = setting.areaId;
                citylist.Add(model);
            }
            new AreaService().GetAreaNamesByIds(citylist, ref areaIdString, ref areastrng);
            // The lookup returns names with a trailing comma, which is trimmed before display.
            var name = areastrng.TrimEnd(',');
            return name;
        }
        /// <summary>
        /// 获取车型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public string GetCarNameById(object id)
        {
            List<CurrentClass> citylist = new List<CurrentClass>();
            //根据userVIPSettingItemId查询setting表
            List<UserVIPSetting> list = new UserVIPSettingService().GetListByItemId(id?.ToString());
            // Rows are grouped by car type here, so each car-type name appears once even when
            // several areas share it.
            list = list.GroupBy(s => s.carTypeId).Select(r => r.First()).ToList();
            var carstring = string.Empty;
            var carIdString = string.Empty;
            foreach (UserVIPSetting setting in list)
            {
                CurrentClass model = new CurrentClass();
                model.carTypeId = setting.carTypeId.ToString();
                citylist.Add(model);
            }
            new CarTypeDictionaryService().GetCarTypeNameById(citylist, ref carIdString, ref carstring);
            var name = carstring.TrimEnd(',');
            return name;
        }

        #region 获取页面显示最大数量
        /// <summary>
        /// The cookie value is used only when it parses to a positive integer. For example, "25"
        /// gives 25, while "0", "-3" or a missing cookie gives the default, 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    // A value that does not parse, or is not positive, leaves the cookie
                    // unchanged. The redirect below still runs.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect URL has no page parameter, so after a size change the list is built
            // again from the page BindData uses when none is given.
            Response.Redirect("memberitemsetting_list.aspx");
        }
        #endregion
    }
}
