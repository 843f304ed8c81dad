/*
 * Creates or replaces one exchange setting together with its reward rows. Page_Load reads the id,
 * the action and every repeated form field on each request, so the arrays are filled when the
 * submit handler runs. On the first load, Show copies the saved values into text boxes and into
 * comma-joined hidden fields. On submit, NewMethod deletes any setting with this id and adds the
 * header again. It then picks one reward kind from the first row of the form arrays and calls the
 * matching Save method. That method adds one child row for each filled index and then shows a
 * message that leads back to the list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System.Text;
using ThoughtWorks.QRCode.Codec;  //引用命名空间  
using System.Web.UI;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityexchangesetting_edit : ManagePage
    {
        public string id = string.Empty;
        public string action = string.Empty;
        public List<CarTypeDictionary> carlist = new List<CarTypeDictionary>();
        /// <summary>
        /// The Save methods read index i of several of these arrays together, so the page must post
        /// the related fields in matching order and in equal numbers.
        /// </summary>
        public string[] amount = null;
        public string[] minAmount = null;
        public string[] rebeat = null;
        public string[] carType = null;
        public string[] txtStar = null;
        public string[] txtEnd = null;
        public string[] money = null;
        public string[] goodsName = null;
        public string[] minCount = null;
        public string[] maxMoney = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetString("id");
            action = DTRequest.GetString("action");
            // GetValues returns null when no field of that name was posted, so on a plain first
            // request these arrays are null; they are indexed only on the submit path.
            amount = Request.Form.GetValues("Amount"); //满额金额
            minAmount = Request.Form.GetValues("MinAmount");  //减免金额
            rebeat = Request.Form.GetValues("Rebeat");  //打折金额
            carType = Request.Form.GetValues("carType"); //车型限额
            txtStar = Request.Form.GetValues("txtStar");//开始时间
            txtEnd = Request.Form.GetValues("txtEnd"); //结束时间
            money = Request.Form.GetValues("crash");   //  现金券
            goodsName = Request.Form.GetValues("goodsName");//物品名称
            minCount = Request.Form.GetValues("minCount");//物品份数
            maxMoney = Request.Form.GetValues("MaxMoney");

            // The car-type list is loaded on every request, postbacks included.
            carlist = new CarTypeDictionaryService().GetCarListByStatus();

            if (!IsPostBack)
            {
                Show();
            }
        }

        public void Show()
        {
            // An empty id means a new setting, and the form stays blank.
            if (id != "")
            {
                // The result is used without a null check, so a non-empty id must name an existing
                // setting.
                ActivityExchangeSetting model = new ActivityExchangeSettingService().GetModelById(id.ToGuid());
                txtCode.Text = model.code;
                txtLink.Text = model.link;
                txtTimeoutDay.Text = model.intervalDays.ToString();

                //获得现金券的集合信息
                List<ActivityExchangeAmountSetting> amountList = new ActivityExchangeAmountSettingService().GetListById(System.Guid.Parse(id?.ToString()));

                //获得打折券的集合信息
                List<ActivityExchangeDiscuntSetting> discountList = new ActivityExchangeDiscuntSettingService().GetListById(System.Guid.Parse(id?.ToString()));

                //获得优惠券的集合信息
                List<ActivityExchangeManJianSetting> manjianList = new ActivityExchangeManJianSettingService().GetListById(System.Guid.Parse(id?.ToString()));

                //获得物品集合信息
                List<ActivityExchangeMaterialSetting> guifsList = new ActivityExchangeMaterialSettingService().GetListById(System.Guid.Parse(id?.ToString()));
                // Each list is flattened into comma-joined hidden fields. For example,
                // full-reduction rows (100, 10) and (200, 30) give hidTotalAmount "100,200" and
                // hidDisAmount "10,30".
                if (manjianList != null)
                {
                    string val = string.Empty;
                    string val1 = string.Empty;
                    foreach (ActivityExchangeManJianSetting ExchangeManJianModel in manjianList)
                    {
                        val += ExchangeManJianModel.totalAmount.ToString() + ",";
                        val1 += ExchangeManJianModel.discountAmount.ToString() + ",";
                    }
                    hidTotalAmount.Value = val.TrimEnd(',');
                    hidDisAmount.Value = val1.TrimEnd(',');
                }
               
                if (discountList != null)
                {
                    string val = string.Empty;
                    string val1 = string.Empty;
                    string val2 = string.Empty;
                    string val3 = string.Empty;
                    string val4 = string.Empty;

                    foreach (ActivityExchangeDiscuntSetting ExchangeDiscuntSetting in discountList)
                    {
                        val += ExchangeDiscuntSetting.cartype.ToString()+ ",";
                        // When both dates are null the date strings built so far are cleared
                        // rather than padded, so after the loop they can hold fewer entries than
                        // hidCarType.
                        if (ExchangeDiscuntSetting.startTime == null && ExchangeDiscuntSetting.endTime == null)
                        {
                            val1 = "";
                            val2 = "";
                        }
                        else
                        {
                            val1 += ExchangeDiscuntSetting.startTime.Value.ToString("yyyy-MM-dd") + ",";
                            val2 += ExchangeDiscuntSetting.endTime.Value.ToString("yyyy-MM-dd") + ",";
                        }
                        val3 += ExchangeDiscuntSetting.discount.ToString() + ",";
                        val4 += ExchangeDiscuntSetting.maxDiscountAmount.ToString() + ",";
                        // Each discount row overwrites the days box, so it ends up showing the
                        // last row's intervalDays instead of the header value set above.
                        txtTimeoutDay.Text = ExchangeDiscuntSetting.intervalDays.ToString();
                    }
                    hidCarType.Value = val.TrimEnd(',');
                    hidStatTime.Value = val1.TrimEnd(',');
                    hidEndTime.Value = val2.TrimEnd(',');
                    hidDiscount.Value = val3.TrimEnd(',');
                    hidMaxMoney.Value = val4.TrimEnd(',');
                }
                if(amountList!=null)
                {
                    string val = string.Empty;
                    foreach (ActivityExchangeAmountSetting AmoutkModel in amountList)
                    {
                        val += AmoutkModel.amount.ToString() + ",";
                    }
                    hidMoney.Value = val.TrimEnd(',');
                }
                if(guifsList!=null)
                {
                    string val = string.Empty;
                    string val1 = string.Empty;
                    for (int i = 0; i < guifsList.Count; i++)
                    {
                        val += guifsList[i].name + ",";
                        val1 += guifsList[i].count.ToString() + ",";
                        // The two limit boxes always show the first row's values. rblChoose ends
                        // on the last row whose intervalDays or maxCount is nonzero: "1" for a day
                        // interval, "2" for a count limit.
                        goodsTimeOut.Text=guifsList[0].intervalDays.ToString();
                        maxReddemCount.Text = guifsList[0].maxCount.ToString();
                        if(guifsList[i].intervalDays!=0)
                        {
                            rblChoose.SelectedValue = "1";
                        }
                        else if(guifsList[i].maxCount!=0)
                        {
                            rblChoose.SelectedValue = "2";
                        }
                    }
 
                    hidGoods.Value = val.TrimEnd(',');
                    hidGoodsCount.Value = val1.TrimEnd(',');

                    
                }
                
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            NewMethod();
        }

        private void NewMethod()
        {
            #region  优惠券
            ActivityExchangeSetting model = new ActivityExchangeSettingService().GetModelById(id.ToGuid());
            // When a setting exists it is deleted, and the same loaded object, with the fields
            // below overwritten, is added back.
            if (model == null)
            {
                model = new ActivityExchangeSetting();
            }
            else
            {
                //先删除 再添加
                new ActivityExchangeSettingService().DeleteById(id.ToGuid());
            }
            model.code = txtCode.Text.Trim();
            model.link = txtLink.Text.Trim();
            model.intervalDays = txtTimeoutDay.Text.ToInt(0); // the days box was shown from the code but never saved on it
            // createTime is reset on every save, so an edited setting moves to the top of the
            // list, which is ordered by createTime DESC.
            model.createTime = System.DateTime.Now;
            model.status = 1;
            // The header is added before the reward kind is checked, so the error branch below
            // still leaves a saved header with no reward rows.
            new ActivityExchangeSettingService().Add(model);

            string boj = string.Empty;
            // Only index 0 of each array is tested, and the first match wins. A coupon needs all
            // five coupon fields in the first row, cash needs only the first amount, and goods
            // needs a name and a count. For example, a first row with a full-reduction amount and
            // a reduction but no discount rate, plus a cash value, gives "2", and only cash is
            // saved.
            if ((amount[0]?.ToString() != "" && minAmount[0]?.ToString() != "" && rebeat[0]?.ToString() != "" && txtStar[0]?.ToString() != "" && txtEnd[0]?.ToString() != ""))
            {
                boj = "1";
            }
            else if(money[0]?.ToString()!="")
            {
                boj = "2";
            }
            else if (goodsName[0]?.ToString() != "" && minCount[0]?.ToString() != "")
            {
                boj = "3";
            }
            else
            {
                JscriptMsg("还有必须项没有进行填写，保存失败！", "activityexchangesetting_list.aspx");
                return;
            }

            // Here boj is one of the three cases, because the empty branch has already returned.
            switch (boj)
            {
                case "1":
                    SaveActivityExchangeManJianAndDiscount(model.id);
                    break;
                case "2":
                    SaveActivityExchangeAmount(model.id);
                    break;
                case "3":
                    SaveActivityExchangeMaterial(model.id);
                    break;
                    
            }
            #endregion
        }

        /// <summary>
        /// 优惠券保存
        /// </summary>
        public void SaveActivityExchangeManJianAndDiscount(Guid activityId)
        {
            // A full-reduction row is added only when both its amount and its reduction are
            // filled. Every row gets the shared days value, and int.Parse throws if that box is
            // empty or non-numeric.
            for (int i = 0; i < amount.Length; i++)
            {
                if (amount[i] != "" && minAmount[i] != "")
                {
                    ActivityExchangeManJianSetting model = new ActivityExchangeManJianSetting();
                    model.activityExchangeSettingId = activityId;
                    model.discountAmount = decimal.Parse(minAmount[i]);
                    model.totalAmount = decimal.Parse(amount[i]);
                    model.updateTime = DateTime.Now;
                    model.intervalDays = int.Parse(txtTimeoutDay.Text);
                    new ActivityExchangeManJianSettingService().Add(model);
                }
            }
            // Index i also reads carType, txtStar, txtEnd and maxMoney, so each of them must be
            // posted at least as often as rebeat. The rate is rounded to one decimal with
            // midpoints going to the even digit: 8.75 becomes 8.8 and 8.65 becomes 8.6.
            for (int i = 0; i < rebeat.Length; i++)
            {
                if (rebeat[i] != "")
                {
                    ActivityExchangeDiscuntSetting model = new ActivityExchangeDiscuntSetting();
                    model.discount = Math.Round(decimal.Parse(rebeat[i]), 1);
                    model.cartype = System.Guid.Parse(carType[i]);
                    model.startTime = DateTime.Parse(txtStar[i]);
                    model.endTime = DateTime.Parse(txtEnd[i]);
                    model.intervalDays = int.Parse(txtTimeoutDay.Text);
                    model.updateTime = DateTime.Now;
                    model.maxDiscountAmount= decimal.Parse(maxMoney[i]);
                    model.activityExchangeSettingId = activityId;
                    new ActivityExchangeDiscuntSettingService().Add(model);
                }
            }
            JscriptMsg("保存成功！", "activityexchangesetting_list.aspx");
        }


        public void SaveActivityExchangeAmount(Guid activityId)
        {
            // One cash row is added for each non-empty amount, each with isMarkWx set to true and
            // no interval or count limit.
            for (int i = 0; i < money.Length; i++)
            {
                if (money[i] != "")
                {
                    ActivityExchangeAmountSetting model = new ActivityExchangeAmountSetting();
                    model.activityExchangeSettingId = activityId;
                    model.amount = decimal.Parse(money[i]);
                    model.createTime = DateTime.Now;
                    model.isMarkWx = true;
                    new ActivityExchangeAmountSettingService().Add(model);
                }


            }
            JscriptMsg("保存成功！", "activityexchangesetting_list.aspx");
        }

        public void SaveActivityExchangeMaterial(Guid activityId)
        {
            for (int i = 0; i < goodsName.Length; i++)
            {
                if (goodsName[i] != "" && minCount[i] != "")
                {
                    ActivityExchangeMaterialSetting model = new ActivityExchangeMaterialSetting();
                    model.activityExchangeSettingId = activityId;
                    model.name = goodsName[i];
                    // The radio choice sets the limit kind. "1" stores a day interval from
                    // goodsTimeOut with maxCount 0, and "2" stores maxCount from maxReddemCount
                    // with intervalDays 0. Any other value leaves both fields at the model's
                    // defaults. Show reads these fields back to select the option again.
                    if (rblChoose.SelectedValue== "1")
                    {
                        model.maxCount =0;
                        model.intervalDays = int.Parse(goodsTimeOut.Text);
                    }
                    else if(rblChoose.SelectedValue == "2")
                    {
                        model.maxCount = int.Parse(maxReddemCount.Text);
                        model.intervalDays = 0;
                    }
                    model.count = int.Parse(minCount[i]);
                    model.createTime = DateTime.Now;
                    new ActivityExchangeMaterialSettingService().Add(model);
                }
            }
            JscriptMsg("保存成功！", "activityexchangesetting_list.aspx");
        }

       





    }
}
