/*
 * Shows one driver's bonus detail rows page by page, with the bonus sum for the id in the request.
 * Page_Load reads the id and fetches the sum on every request but binds the repeater only on the
 * first. The user helpers and GetAwardType turn ids and codes into display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.rewardActivities
{
    public partial class rewardbonddetail_list : ManagePage
    {
        public string pageCode = "rewardbonddetail_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public string id = string.Empty;
        public decimal GetSumBonusDetail = 0.00M;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Request["id"] searches the query string, form, cookies and server variables; with no
            // id anywhere it is null and ToString throws, so the page needs an id.
            id = Request["id"].ToString();
            GetSumBonusDetail = new V_DriverBonusDetailService().GetSumBonus(id);
            if (!IsPostBack)
            {
                BindData();

            }
        }

        public void BindData()
        {
            int pageIndex = StringExt.ToInt(Common.DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            // searchDic is never filled on this page, so an empty dictionary is stored.
            Session[pageCode] = searchDic;

            // The service pages by the id alone; no other filters apply.
            Page<V_DriverBonusDetail> dataList = new V_DriverBonusDetailService().GetListById(pageIndex, pageSize, id);
            rptList.DataSource = dataList.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The id goes into every pager link so that moving between pages keeps the same
            // driver.
            string pageUrl = Utils.CombUrlTxt("rewardbonddetail_list.aspx", "page={0}&id={1}", "__id__", id);
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dataList.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 获取用户名称
        /// </summary>
        /// <returns></returns>
        public string GetUserNameById(object id)
        {
            // Each of the three user helpers makes its own GetById call, so showing all three for
            // a row means three lookups.
            return new UserBusinessService().GetById(id.ToString()).name;
        }
        /// <summary>
        /// 获取用户联系电话
        /// </summary>
        /// <returns></returns>
        public string GetUserTelById(object id)
        {
            return new UserBusinessService().GetById(id.ToString()).tel;
        }
        /// <summary>
        /// 获取所属城市
        /// </summary>
        /// <returns></returns>
        public string GetUserCityById(object id)
        {
            return new UserBusinessService().GetById(id.ToString()).city;
        }


        /// <summary>
        /// 获取奖励类型
        /// </summary>
        /// <returns></returns>
        public string GetAwardType(int type)
        {
            // 1 and 2 have labels; anything else gives the "other" label.
            switch (type)
            {
                case 1:
                    return "订单奖励";
                case 2:
                    return "车贴奖励";
            }
            return "其他";
        }




        /// <summary>
        /// 读取分页数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                // A missing, non-numeric or non-positive cookie gives the default, 10 from
                // BindData.
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // Only a positive whole number is saved; "0" or "abc" leave the cookie unchanged.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect keeps the driver's "id", which Page_Load needs.
            Response.Redirect("rewardbonddetail_list.aspx?id=" + id);
        }
    }
}
