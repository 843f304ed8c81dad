/*
 * Edits a gift package together with its collaborate platform, its ManJian rules and its
 * per-car-type discount rules. On the first load Show fills the text boxes from the package found
 * by the "id" query value and flattens each rule list into comma-joined hidden fields, one field
 * per column. On submit SaveActivitiesGifSetting reads the rule rows back as repeated form fields
 * matched by index, then saves the platform, then the package, then replaces its rules. The car
 * type list is loaded on every request, postbacks included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activitiesgifsetting_edit : ManagePage
    {
        public string id = String.Empty;
        public string action = String.Empty;
        public List<CarTypeDictionary> carlist = new List<CarTypeDictionary>();

        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetString("id");
            action = DTRequest.GetString("action");
            hidAction.Value = action;
            // Runs before the IsPostBack check, so the list is reloaded on postbacks as well.
            carlist = new CarTypeDictionaryService().GetCarListByStatus();
            if (!IsPostBack)
            {
                Show();
            }
        }
        public void Show()
        {
            // An empty id skips loading, leaving the form blank.
            if (id != "")
            {
              var Info=  new ActivityGiftPackageSettingService().GetModelById(RENVENIX.Common.StringExt.ToGuid(id));
                if(Info!=null)
                {
                    txtDescribe.Text = Info.name;
                    txtCode.Text = Info.code;
                    txtTimeoutDay.Text = Info.intervalDays.ToString();
                    // The collaborate setting is looked up with the package id, which GetNameById
                    // resolves through the package's activityCorrelationSettingId.
                    txtPlatform.Text=new ActivityCollaborateSettingService().GetNameById(RENVENIX.Common.StringExt.ToGuid(id)).name;
                 
                    var mjList= new ActivityManJianSettingService().GetListByAcitvitiesGifPackageId(Info.id);
                    if (mjList != null)
                    {
                        string totalAmount = string.Empty;
                        string discountAmount = string.Empty;
                        // Each column is joined in list order, so index i of hidTotalAmount pairs
                        // with index i of hidDisAmount; two rules of 100/10 and 200/30 give
                        // "100,200" and "10,30".
                        foreach (RENVENIX.Content.Model.ActivityManJianSetting info in mjList)
                        {
                            totalAmount += info.totalAmount.ToString() + ",";
                            discountAmount += info.discountAmount.ToString() + ",";
                        }
                        hidTotalAmount.Value = totalAmount.TrimEnd(',');
                        hidDisAmount.Value = discountAmount.TrimEnd(',');
                    }

                    var disCountlist =new ActivityDiscuntSettingService().GetListByAcitvitiesGifPackageId(Info.id);
                    if (disCountlist != null)
                    {
                        string cartype = string.Empty;
                        string startTime = string.Empty;
                        string endTime = string.Empty;
                        string discount = string.Empty;
                        string maxMonry = string.Empty;
                        foreach (ActivityDiscuntSetting info in disCountlist)
                        {
                            // The car type, discount and maximum amount columns each get one entry
                            // per rule, in list order.
                            cartype += info.cartype.ToString() + ",";
                            if (!info.startTime.HasValue && !info.endTime.HasValue)
                            {
                                startTime = "";
                                endTime = "";
                            }
                            else
                            {
                                // Dates are written as yyyy-MM-dd; a rule with only one of the two
                                // dates gives an empty entry for the other, since the null result
                                // of ?.ToString still gets its comma.
                                startTime += info.startTime?.ToString("yyyy-MM-dd") + ",";
                                endTime += info.endTime?.ToString("yyyy-MM-dd") + ",";
                            }
                            discount += info.discount.ToString() + ",";
                            maxMonry += info.maxDiscountAmount.ToString() + ",";
                        }
                        hidCarType.Value = cartype.TrimEnd(',');
                        hidStatTime.Value = startTime.TrimEnd(',');
                        hidEndTime.Value = endTime.TrimEnd(',');
                        hidDiscount.Value = discount.TrimEnd(',');
                        hidMaxMoney.Value = maxMonry.TrimEnd(',');
                    }

                }
             
            }      
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveActivitiesGifSetting();
        }
        /// <summary>
        /// 保存对象
        /// </summary>
        private void SaveActivitiesGifSetting()
        {
            // Each name is a repeated form field with one value per rule row in page order, so
            // GetValues returns parallel arrays; a field that was not posted gives null.
            string[] mjAmount = Request.Form.GetValues("Amount");
            string[] mjMinAmount = Request.Form.GetValues("MinAmount");
            string[] Rebeat = Request.Form.GetValues("Rebeat");
            string[] carType = Request.Form.GetValues("carType");
            // The start and end date arrays are not part of the check below and are used as they
            // come.
            string[] startTime = Request.Form.GetValues("txtStar");
            string[] endTime = Request.Form.GetValues("txtEnd");
            string[] maxMonry = Request.Form.GetValues("MaxMoney");
            // Nothing is saved unless every rule field came and every amount is a number.
            decimal amount;
            if (mjAmount == null || mjMinAmount == null || carType == null || Rebeat == null || maxMonry == null
                || mjAmount.Concat(mjMinAmount).Concat(Rebeat).Concat(maxMonry).Any(a => !decimal.TryParse(a, out amount)))
            {
                JscriptMsg("你还有需要填写的地方，保存失败！", "activitiesgifsetting_edit.aspx");
                return;
            }
            int num = new ActivityCollaborateSettingService().IsReapeat(txtPlatform.Text.Trim());
            // Looked up with the package id, as in Show; when none is found a new setting is
            // created, so the first save of a package also creates its platform.
            var Info = new ActivityCollaborateSettingService().GetNameById(StringExt.ToGuid(id));
            if (Info == null)
            {
                 Info = new ActivityCollaborateSetting();
            }
            Info.name = txtPlatform.Text;
            // createTime is reset on every save, edits included, and the same holds for the
            // package below.
            Info.createTime = DateTime.Now;
            // Saved before the package, which takes Info.id into activityCorrelationSettingId.
            new ActivityCollaborateSettingService().Save(Info);

            var giftpacakge = new ActivityGiftPackageSettingService().GetModelById(StringExt.ToGuid(id));
            if (giftpacakge == null)
            {
                giftpacakge = new ActivityGiftPackageSetting();
            }
            else
            {
                // On edit the package keeps its id, which its use records point to; its old rules
                // are deleted and the posted ones added below.
                new ActivityManJianSettingService().DeleteByParentId(giftpacakge.id);
                new ActivityDiscuntSettingService().DeleteByParentId(giftpacakge.id);
            }

            giftpacakge.name = txtDescribe.Text.Trim();
            giftpacakge.code = txtCode.Text.Trim();
            giftpacakge.activityCorrelationSettingId = Info.id;
            // Convert.ToInt32 throws FormatException on text that is not a whole number, and by
            // then the platform has already been saved.
            giftpacakge.intervalDays = Convert.ToInt32(txtTimeoutDay.Text);
            // Every save sets status to 1, so editing a package also sets it back to 1 whatever it
            // was.
            giftpacakge.status = 1;
            giftpacakge.createTime = DateTime.Now;
       
            new ActivityGiftPackageSettingService().Save(giftpacakge);

            if (mjAmount != null && mjMinAmount != null)
            {
                // One ManJian rule per posted Amount value, paired with MinAmount at the same
                // index: Amount 100 and MinAmount 10 become totalAmount 100 and discountAmount 10.
                for (int i = 0; i < mjAmount.Length; i++)
                {
                    RENVENIX.Content.Model.ActivityManJianSetting minfo = new RENVENIX.Content.Model.ActivityManJianSetting();
                    // The amounts were checked above; a shorter MinAmount array throws IndexOutOfRange.
                    minfo.totalAmount = decimal.Parse(mjAmount[i]);
                    minfo.discountAmount = decimal.Parse(mjMinAmount[i]);
                    minfo.updateTime = DateTime.Now;
                    minfo.ActivityGiftPackageSettingId = giftpacakge.id;
                    new ActivityManJianSettingService().Add(minfo);
                }
            }
            else
            {
                JscriptMsg("你还有需要填写的地方，保存失败！", "activitiesgifsetting_edit.aspx");
                return;
            }
            if (carType != null && Rebeat != null && maxMonry != null)
            {
                // One discount rule per posted car type, with its dates, discount and maximum
                // amount taken from the same index of their arrays.
                for (int i = 0; i < carType.Length; i++)
                {
                    RENVENIX.Content.Model.ActivityDiscuntSetting dinfo = new RENVENIX.Content.Model.ActivityDiscuntSetting();
                    // Guid.Parse throws on a car type value that is not a Guid; by then the
                    // package is saved and its old rules are deleted, so only the rules added
                    // before the failure remain.
                    dinfo.cartype = System.Guid.Parse(carType[i]);

                    // Two empty dates store an open range with null dates; otherwise both must
                    // parse, and a single empty date makes DateTime.Parse throw.
                    if (startTime[i] == "" && endTime[i] == "")
                    {
                        dinfo.startTime = null;
                        dinfo.endTime = null;
                    }
                    else
                    {
                        dinfo.startTime = DateTime.Parse(startTime[i]);
                        dinfo.endTime = DateTime.Parse(endTime[i]);
                    }
                  
                    // decimal.Round with no mode rounds a midpoint to the even digit: 8.25 becomes
                    // 8.2, 8.35 becomes 8.4 and 8.26 becomes 8.3.
                    dinfo.discount = decimal.Round(decimal.Parse(Rebeat[i]), 1);
                    dinfo.updateTime = DateTime.Now;
                    dinfo.maxDiscountAmount = decimal.Parse(maxMonry[i]);
                    dinfo.ActivityGiftPackageSettingId = giftpacakge.id;
                    new ActivityDiscuntSettingService().Add(dinfo);
                }
            }
            else
            {
                JscriptMsg("你还有需要填写的地方，保存失败！", "activitiesgifsetting_edit.aspx");
                return;
            }

            // Reached only when both loops finish; the success message names the package list as
            // the next page.
            JscriptMsg("保存成功！", "activitiesgifsetting_list.aspx");
        }
    }
}
