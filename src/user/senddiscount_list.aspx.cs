/*
 * Pages through queued discount sends, newest insertTime first. BindData takes the page number
 * from the query string and the size from the cookie. It passes an empty filter dictionary to the
 * service's Page method and exposes the rows through recordList for the markup. GetUserName and
 * GetDiscountName resolve ids to names for display. The page-size box writes the cookie and
 * redirects back.
 */
using RENVENIX.Common;
using RENVENIX.Common.Extension;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Web.service;
using RENVENIX.Web.service.admin;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class senddiscount_list : ManagePage
    {
        /// <summary>
        /// 查询字典
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// 页面编号 用于保存页面搜索条件
        /// </summary>
        public string pageCode = "senddiscount_list";

        public List<PreSendDiscountRecord> recordList = new List<PreSendDiscountRecord>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }

        }

        #region 数据绑定
        public void BindData()
        {
            int pageIndex = RENVENIX.Common.DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            // A new empty local that hides the searchDic field, so no filter reaches the query.
            Dictionary<string, string> searchDic = new Dictionary<string,string>();
            Page<PreSendDiscountRecord> page =new PreSendDiscountRecordService().Page(pageIndex,pageSize,searchDic," order by insertTime desc");
            // Set only on the first request; on a postback recordList stays empty.
            recordList = page.Items;
            this.txtPageNum.Text = pageSize.ToString();
            string pageurl = RENVENIX.Common.Utils.CombUrlTxt("senddiscount_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(pageSize, pageIndex, page.TotalItems, pageurl, 8);
        }

        public string GetUserName(object id)
        {
            // The id is resolved as a shipper. The ?. operators give null for a null id string's
            // name or for an unknown user.
            return RENVENIX.Content.Service.AppService.UserShipperService.GetById(id?.ToString())?.name;
        }

        public string GetDiscountName(object id)
        {
            // Returns null when no discount matches the id.
            return new DiscountService().GetModel(id?.ToString())?.describe;
        }
        #endregion

        #region 设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only positive sizes are stored, so a bad entry keeps the previous size.
                    RENVENIX.Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect drops the postback and the page parameter, so the list rebinds at page
            // 1.
            Response.Redirect("senddiscount_list.aspx");
        }
        #endregion

        #region 分页设置
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A missing, non-numeric or non-positive cookie value returns the default, for example
            // 10.
            if (int.TryParse(RENVENIX.Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }
        #endregion
    }
}
