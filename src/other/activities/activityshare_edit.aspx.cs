/*
 * Shows one sharer to an admin: the share record for the user id in the query, a count of invited
 * drivers, one page of invitees and the user's share discounts. Everything is loaded only on the
 * first request; on postbacks the public fields keep their empty defaults.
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
    public partial class activityshare_edit : ManagePage
    {
        
        public int ActivityShareCount = 0;
        public ActivityShare ActivityShareModel = new ActivityShare();
        public List<ActivityShareCorrelation> ActivityShareCorrelationList = new List<ActivityShareCorrelation>();
        public List<UserDiscount> UserDiscountList = new List<UserDiscount>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // ToGuid and then ToString normalise the id text, which some services take as a string
            // and the count call converts back with ToGuid.
            string id = DTRequest.GetString("id").ToGuid().ToString();
            if (!IsPostBack)
            {
                ActivityShareModel = new ActivityShareService().GetModelByUserId(id);
                
                ActivityShareCount = new ActivityShareCorrelationService().GetDriverInviteCount(id.ToGuid());
                // The invite count is queried first; if no share record is found, the exception
                // stops the load before the invite list or the discounts are read.
                if (ActivityShareModel == null)
                    throw new BybExecptionExt("发起人不存在！");

                    #region 添加的被分享用户
                    #region 获取参数
                    //活动集合分页代码
                    int pageSize = 10;
                    int page = DTRequest.GetString("pageIndex").ToInt(1);
                    var result = new RENVENIX.Content.Service.ActivityShareCorrelationService().GetDriverInviteListByUserId(page, pageSize, id);
                    ActivityShareCorrelationList = result.Items;
                    int page1 = DTRequest.GetString("p1").ToInt(1);
                    // The link template fills in id and p1, fixed at "1", and leaves pageIndex for
                    // the pager to fill for each page number.
                    string activityShareUrl = Utils.CombUrlTxt("activityshare_edit.aspx", "id={1}&p1={2}&pageIndex={0}", "__id__", id, "1");
                    PageContent1.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, activityShareUrl, 8);
                    #endregion

                #endregion

                #region 首拼券
                UserDiscountList = new UserDiscountService().GetUserActivityShareDiscountList(id);
                #endregion
            }
       }

    }
}
