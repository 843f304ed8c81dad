/*
 * Shows one driver's referral details. The query id loads the invite view record, and from it the
 * page computes the invitee count, the finished orders summed over all invitees and the total
 * amount. It then binds one page of 10 invitees with a pager, and GetUserNameById, GetUserTel and
 * GetUserCreateTime each fetch the user separately for the invitee rows.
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

namespace RENVENIX.Web.admin.other.endorserSettings
{
    /// <summary>
    /// 司机邀请详情
    /// </summary>
    public partial class endorserdriver_edit : ManagePage
    {
        public V_DriverInviteInfo V_DriverInviteModel = new V_DriverInviteInfo();
        public List<DriverInviteCorrelation> DriverInviteCorrelationList= new List<DriverInviteCorrelation>();
        public int DriverInviteCount = 0;
        public int DriverInviteFinishOrderCount = 0;
        public decimal DriverInviteSumAmount = 0.00M;

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = DTRequest.GetString("id").ToGuid().ToString();
            V_DriverInviteModel = new V_DriverInviteInfoService().GetModelById(id);

            // An unknown id raises BybExecptionExt and stops the page.
            if (V_DriverInviteModel == null)
                throw new BybExecptionExt("司机不存在");
            
            // The count comes from its own query, while the list fetched next feeds both the
            // finished-order total and the pager.
            DriverInviteCount = new DriverInviteCorrelationService().GetDriverInviteCount(V_DriverInviteModel.dbo_User_id);
            var DriverInviteCorrelation = new DriverInviteCorrelationService().GetDriverInviteListById(V_DriverInviteModel.dbo_User_id);
            if(DriverInviteCorrelation.Count != 0)
            {
                foreach (var item in DriverInviteCorrelation)
                {
                    // Makes one OrderService call per invitee; three invitees with 2, 0 and 5
                    // finished orders give 7.
                    DriverInviteFinishOrderCount += new OrderService().DriverFinishedOrder(item.inviteUserId.ToString());
                }
            }
            DriverInviteSumAmount = new V_DriverInviteInfoService().GetSumAmountById(V_DriverInviteModel.dbo_User_id);

            // 分页
            int pageSize = 10;
            // For example, pageIndex 3 skips 20 invitees and binds items 21 to 30.
            int pageIndex = DTRequest.GetString("pageIndex").ToInt(1);
            // Only the current page of invitees is bound, while the pager is computed from the
            // full Count over pages of 10.
            DriverInviteCorrelationList = DriverInviteCorrelation.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            int p1 = DTRequest.GetString("p1").ToInt(1);
            string owuUrl = Utils.CombUrlTxt("endorserdriver_edit.aspx", "id={1}&p1={2}&pageIndex={0}", "__id__", id, "1");
            PageContent1.InnerHtml = Utils.OutPageList(pageSize, pageIndex, DriverInviteCorrelation.Count, owuUrl, 8);

        }

        public string GetUserNameById(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString()).name;
        }

        public string GetUserTel(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString()).tel;
        }

        public string GetUserCreateTime(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString()).createTime.ToString();
        }
    }
}
