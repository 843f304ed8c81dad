/*
 * Lists customer-centre questions in pages, newest first, in a Repeater, and offers row helpers
 * for the markup. BindData takes the page number from the query string and the page size from a
 * cookie named by pageCode, then asks CustomerCenterQuestionService for that page with no filter
 * and writes the pager links. GetQuestionTypeName turns a type code into a label from one of two
 * sets chosen by the receiver type, and GetCountByStatus counts a question's records that have a
 * given status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionsetting_list : ManagePage
    {
        /// <summary>
        /// 页面BladeCode的Key值
        /// </summary>
        public string pageCode = "customerquestionsetting_list";
        /// <summary>
        /// 页面查询的Key值(params参数字典集)
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// 页面加载状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET binds; a page-size change redirects here, so it also comes
            // through this path.
            if (!IsPostBack)
            {
                this.BindData();
            }
        }
        
        #region 列表
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {

            //页码
            int page = StringExt.ToInt(DTRequest.GetString("page"), 1);
            //每页数量(先从cookie当中获取--如果没有则取default_size=10)
            int pageSize = GetPageSize(10);

            //查询条件
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Session[pageCode] = searchDic;

            //初始化Service
            CustomerCenterQuestionService _questionservice = new CustomerCenterQuestionService();

            // dic stays empty, so every question is eligible and only paging and the createTime
            // order apply.
            Page<CustomerCenterQuestion> pageinfo = _questionservice.Page(page, pageSize, dic, "ORDER BY createTime DESC");
            this.rptList.DataSource = pageinfo.Items;
            this.rptList.DataBind();
            this.txtPageNum.Text = pageSize.ToString();

            string strUrlFormat = Utils.CombUrlTxt("customerquestionsetting_list.aspx", "page={0}", "__id__");
            // Pager links return to this page with page={0}, which BindData reads on the next
            // load.
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, page, pageinfo.TotalItems, strUrlFormat, 8);
        }

        /// <summary>
        /// 获得问题类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetQuestionTypeName(object type,object reciveType)
        {
            string strName = string.Empty;
            // Convert.ToInt32 gives 0 for null, so a missing receiver type takes the second label
            // set, and a value that is not a number throws.
            if (Convert.ToInt32(reciveType)==2)
            {
                // Receiver type 2 uses this label set; for example, type 3 gives 费用相关 here but
                // 软件使用 in the other set.
                switch (Convert.ToInt32(type))
                {
                    case 1:
                        strName = "支付相关";
                        break;
                    case 2:
                        strName = "查询相关";
                        break;
                    case 3:
                        strName = "费用相关";
                        break;
                    case 4:
                        strName = "发票相关";
                        break;
                    case 5:
                        strName = "猜你所问";
                        break;
                }
                // A type outside 1 to 5 leaves strName empty.
                return strName;
            }
            else
            {
                switch (Convert.ToInt32(type))
                {
                    case 1:
                        strName = "奖励相关";
                        break;
                    case 2:
                        strName = "订单相关";
                        break;
                    case 3:
                        strName = "软件使用";
                        break;
                    case 4:
                        strName = "政策规则";
                        break;
                    case 5:
                        strName = "猜你所问";
                        break;
                }
                return strName;
            }
        }

        /// <summary>
        /// 获取数量根据状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public int GetCountByStatus(object id,object status)
        {
            CustomerCenterQuestionRecordService _service=new CustomerCenterQuestionRecordService();

            // Guid.Parse and int.Parse throw on text that is not a Guid or an integer, and a null
            // id throws on ToString(); a new service is made for each call, so one per Repeater
            // row.
            return _service.GetCountByQuestionId(Guid.Parse(id.ToString()), int.Parse(status.ToString()));
        }
        /// <summary>
        /// 获取每页显示数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // A cookie value counts only when it parses to a positive integer; otherwise
            // _default_size is used.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int pageSize))
                if (pageSize > 0)
                    return pageSize;
            return _default_size;
        }
        /// <summary>
        /// 修改每页数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(this.txtPageNum.Text.Trim(), out int _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            // The redirect runs whether or not the size was saved, and the new GET rebinds with
            // the cookie size.
            Response.Redirect("customerquestionsetting_list.aspx");
        }
        #endregion
    }
}
