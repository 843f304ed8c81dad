/*
 * Shows one driver's details and that driver's invitation records, a page at a time, on an admin
 * page. Page_Load loads the driver from the id query value and throws when none exists. It then
 * fills the name and ID-card boxes, builds the picture fields through GetDriverPictureHtml,
 * fetches one page of invite records and renders the pager. The remaining methods turn stored
 * codes into display text: two of them query the sign-in record service and one queries the
 * car-type dictionary on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.driverInvitation
{
    public class driverinvitationdetail_list : ManagePage
    {
        /// <summary>
        /// Holds the current page of invite records for this driver; Page_Load replaces it with the
        /// items the service returns.
        /// </summary>
        public List<DriverInviteRecord> inviteList = new List<DriverInviteRecord>();
        /// <summary>
        /// The empty starting instance is replaced by the loaded driver in Page_Load before any
        /// field of it is read.
        /// </summary>
        public UserBusiness Driver = new UserBusiness();
        public string Logo = string.Empty;
        /// <summary>
        /// Each of these img fields that Page_Load sets holds what GetDriverPictureHtml returns for
        /// the matching driver picture field, rebuilt on every request.
        /// </summary>
        public string imgJiashi = string.Empty;
        public string imgXingshi = string.Empty;
        public string imgcarNo = string.Empty;
        public string imgBaoxian = string.Empty;
        public string imgIdCard = string.Empty;
        public string imgMonthPic = string.Empty;
        public string imgUpload = string.Empty;
        public string imgShowMonth = string.Empty;
        public string imgShowUpload = string.Empty;
        public string imgRoadTransport = string.Empty;
        public string imgDegreeAngle = string.Empty;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;

        protected System.Web.UI.WebControls.TextBox txtDriverName;
        protected System.Web.UI.WebControls.TextBox txtDriverIdCard;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl pageInvite;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is parsed to a Guid and formatted again, so the same normalized text is used
            // for the lookup and for the pager links below.
            string driverId = DTRequest.GetString("id").ToGuid().ToString();
            Driver = new UserBusinessService().GetById(driverId);
            if (Driver == null)
            {
                throw new BybExecptionExt("司机不存在");
            }
            // Text boxes are set only on first load so posted-back edits are not overwritten; the
            // images, which no request keeps, and the invitation list below are built on every request.
            if (!IsPostBack)
            {
              
                txtDriverName.Text = Driver.name;
                txtDriverIdCard.Text = Driver.idCard;
            }

            imgJiashi = GetDriverPictureHtml(Driver.imgJiashi);
            imgXingshi = GetDriverPictureHtml(Driver.imgXingshi);
            imgcarNo = GetDriverPictureHtml(Driver.imgCarNo);
            imgBaoxian = GetDriverPictureHtml(Driver.imgBaoxian);
            imgIdCard = GetDriverPictureHtml(Driver.imgIdCard1);
            imgRoadTransport = GetDriverPictureHtml(Driver.imgRoadTransport);
            imgDegreeAngle = GetDriverPictureHtml(Driver.imgDegreeAngle);


            int pagesize = 10;
            // p1 carries the page number; ToInt is given 1 as its fallback, so a missing or
            // non-numeric value means the first page.
            int pageindex = DTRequest.GetString("p1").ToInt(1);
            // Records are queried by the loaded driver's own id, ten per page; for example, 25
            // records make pages of 10, 10 and 5.
            Page<DriverInviteRecord> drivers = new DriverInviteRecordService().GetDriverInviteList(Driver.id.ToString(), pageindex, pagesize);
            inviteList = drivers.Items;
    
            // The link template puts the __id__ token in p1, the driver id in id and a fixed 1 in
            // p2, and OutPageList receives it with the total record count.
            string url = Utils.CombUrlTxt("driverinvitationdetail_list.aspx", "id={1}&p1={0}&p2={2}", "__id__", driverId,"1");
            pageInvite.InnerHtml = Utils.OutPageList(pagesize, pageindex, drivers.TotalItems, url, 8);
        }

        /// <summary>
        /// Maps base-info review codes 0 to 3 to labels for not submitted, approved, rejected and
        /// pending; any other code yields an empty string.
        /// </summary>
        protected string GetBaseInfoStatusDesc(int status)
        {
            string rel = string.Empty;
            switch (status)
            {
                case 0:
                    rel = "未提交";
                    break;
                case 1:
                    rel = "审核通过";
                    break;
                case 2:
                    rel = "审核失败";
                    break;
                case 3:
                    rel = "待审核";
                    break;
                default:
                    break;
            }

            return rel;
        }

        /// <summary>
        /// With no sign-in record, sign?.status is null, falls to the default branch and gives an
        /// empty string, as does any status other than 0 or 1.
        /// </summary>
        protected string GetDrvierSignInStatus(Guid id)
        {
            string rel = string.Empty;
            var sign = new DriverSignInRecordService().GetModel(id);
            switch (sign?.status)
            {
                case 0:
                    rel = "未签到";
                    break;
                case 1:
                    rel = "已签到";
                    break;
                default:
                    break;
            }

            return rel;
        }

        /// <summary>
        /// Returns null rather than empty text when no sign-in record is found, because of the
        /// null-conditional.
        /// </summary>
        protected string GetDrvierSignInTime(Guid id)
        {
           
            var sign = new DriverSignInRecordService().GetModel(id);
            return sign?.signInTime.ToString();
        }

        /// <summary>
        /// Only status 1 reads as success; 0 and every other value, including unknown codes, read
        /// as failure.
        /// </summary>
        protected string GetDriverInviteStatus(int status)
        {
            string rel = string.Empty;
            switch (status)
            {
                case 0:
                    rel = "失败";
                    break;
                case 1:
                    rel = "成功";
                    break;
                default:
                    rel = "失败";
                    break;
            }

            return rel;
        }
        /// <summary>
        /// Maps training-area codes 0 to 5 to fixed location labels; any other code gives an empty
        /// string.
        /// </summary>
        public string GetTrainAreaName(int type)
        {
            string rel = string.Empty;
            switch (type)
            {
                case 0:
                    rel = "昌平-回龙观建材市场";
                    break;
                case 1:
                    rel = "丰台西城-草桥国际文化中心";
                    break;
                case 2:
                    rel = "朝阳-康化桥西北角";
                    break;
                case 3:
                    rel = "海淀-海淀百度科技园旁";
                    break;
                case 4:
                    rel = "大兴房山-盛坊路2号";
                    break;
                case 5:
                    rel = "顺义通州-七棵树桥东";
                    break;
                default:
                    break;
            }

            return rel;
        }

        /// <summary>
        /// Maps failure-reason codes 0 to 7 to labels grouped as declined, still considering and
        /// other; unknown codes give an empty string.
        /// </summary>
        public string GetErrorMessageType(int type)
        {
            string rel = string.Empty;
            switch (type)
            {
                case 0:
                    rel = "不培训-态度差,直接挂机,只是了解";
                    break;
                case 1:
                    rel = "不培训-车型不符";
                    break;
                case 2:
                    rel = "考虑中-交保证金,会员费";
                    break;
                case 3:
                    rel = "考虑中-没空,有时间再联系";
                    break;
                case 4:
                    rel = "其他-联系不上";
                    break;
                case 5:
                    rel = "其他-已培训,稍后过来";
                    break;
                case 6:
                    rel = "其他-外地司机注册";
                    break;
                case 7:
                    rel = "其他";
                    break;
                default:
                    break;
            }

            return rel;
        }

        /// <summary>
        /// The numeric car type is looked up by its string form as the dictionary code; an unknown
        /// code returns null.
        /// </summary>
        protected string GetDriverCarType(int  carType)
        {
            var carModel = new CarTypeDictionaryService().GetModelByCarCode(carType.ToString());

            return carModel?.name;
        }
    }
}
