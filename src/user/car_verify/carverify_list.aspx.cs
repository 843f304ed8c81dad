/*
 * Lists driver validation settings one page at a time, newest first, with a pager and a page-size
 * box whose value is kept in a cookie. GetCarNameById and GetCarAreaNameById are public helpers.
 * They turn a stored id, or a comma-joined id list, into display names and return an empty string
 * when anything fails.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;


namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class carverify_list : ManagePage
    {
        /// <summary>
        /// This cookie key is shared by GetPageSize and txtPageNum_TextChanged, so this list keeps
        /// its own page size.
        /// </summary>
        public String pageCode = "carverify_list";
        public List<DriverValidateSetting> driverSetting =new List<DriverValidateSetting>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page number comes from the page query value, with 1 as the fallback.
                int pageIndex = RENVENIX.Common.DTRequest.GetString("page").ToInt(1);
                int pageSize = GetPageSize(10); //每页数量
                // No filters are applied; the empty dictionary is passed as it is.
                Dictionary<string, string> searchDic = new Dictionary<string, string>();
                RENVENIX.Repository.Page<DriverValidateSetting> mapList = new DriverValidateSettingService().Page(pageIndex, pageSize, searchDic, "ORDER BY createTime DESC");
                rptList.DataSource = mapList.Items;
                rptList.DataBind();
                txtPageNum.Text = pageSize.ToString();
                // URL template for the pager links; OutPageList combines it with the page size,
                // the index and the total count.
                String url = Common.Utils.CombUrlTxt("carverify_list.aspx", "page={0}", "__id__");
                PageContent.InnerHtml = Common.Utils.OutPageList(pageSize, pageIndex, mapList.TotalItems, url, 8);
               
            }
        }

        private int GetPageSize(int _default_size) {
            int _pagesize;
            // A cookie value is used only when it parses to a positive integer. "0", "-5" or "abc"
            // fall back to the default, here 10.
            if (int.TryParse(Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize)) {
                if (_pagesize > 0) {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Invalid or non-positive input is not saved, but the page still redirects and reloads
            // with the previous size. The redirect carries no page value, so the list starts again
            // at page 1.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            } Response.Redirect("carverify_list.aspx");
        }
        /// <summary>
        /// 根据车型id查询车型
        /// </summary>
        public string GetCarNameById(object id)
        {
            if (id == null || string.IsNullOrEmpty(id.ToString()))
            {
                return "";
            }
            // Any id that is not a valid Guid throws inside the try, and the catch turns the whole
            // result into an empty string.
            try
            {
                //车型包含有逗号，说明是多个
                if (id.ToString().Contains(","))
                {
                    // Each name is appended with a trailing comma, so "g1,g2" gives
                    // "name1,name2,"; an id with no matching car type adds only a comma.
                    StringBuilder sb = new StringBuilder();
                    string[] ids = id.ToString().Split(',');
                    for (int i = 0; i < ids.Count(); i++)
                    {
                        sb.Append(new CarTypeDictionaryService().GetModel(Guid.Parse(ids[i]))?.name + ",");
                    }
                    return sb.ToString();
                }
                else
                {
                    return new CarTypeDictionaryService().GetModel(Guid.Parse(id.ToString()))?.name ?? "";
                }                
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 调用appservice
        /// </summary>
        public string GetCarAreaNameById(object ids)
        {
            if (ids == null || string.IsNullOrEmpty(ids.ToString()))
            {
                return "";
            }
            try
            {
                //地区包含有逗号，说明是多个
                if (ids.ToString().Contains(","))
                {
                    StringBuilder sb = new StringBuilder();
                    string[] id = ids.ToString().Split(',');
                    for (int i = 0; i < id.Count(); i++)
                    {
                        // Area ids in a list are integer city ids. One that fails to parse or has
                        // no matching area throws, and the catch blanks the whole list.
                        sb.Append(new AreaService().getModelByCityId(int.Parse(id[i])).name + ",");
                    }
                    return sb.ToString();
                }
                else
                {
                    // A single id goes through the AppService area lookup by string instead of the
                    // integer lookup used for lists; no match gives an empty string.
                    return RENVENIX.Content.Service.AppService.AreaService.GetAreaByCityId(ids.ToString())?.name ?? "";
                }
                
            }
            catch
            {
                return "";
            }
        }
    }
}
