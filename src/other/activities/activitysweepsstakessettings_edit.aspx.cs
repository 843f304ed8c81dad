/*
 * An edit form for a prize-draw configuration: a code, an interval in days, and four prize groups
 * (full-reduction coupons, discount coupons, cash, goods). Each group is posted as parallel
 * repeated form fields, where index i of every array in a group describes one row. On a GET with
 * an id, Show flattens each group's stored rows into comma-joined hidden fields. On submit,
 * GetSumCount totals the counts of all rows, and the record is deleted and re-added inside a
 * TransactionScope. Each prize row is then saved together with a detail row whose ratio is that
 * row's count divided by the total.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activitysweepsstakessettings_edit : ManagePage
    {
        /// <summary>
        /// The configuration id from the query string; an empty id means a new record.
        /// </summary>
        public string id = string.Empty;
        public string action = string.Empty;
        /// <summary>
        /// Reloaded on every request, postbacks included.
        /// </summary>
        public List<CarTypeDictionary> carlist = new List<CarTypeDictionary>();
        //满减
        public string[] amount = null;
        /// <summary>
        /// Parallel to amount: minAmount[i] is the reduction for the threshold amount[i].
        /// </summary>
        public string[] minAmount = null;
        //折扣
        public string[] rebeat = null;
        /// <summary>
        /// carType, txtStar, txtEnd, rebeat, disCount and maxMoney share one index per discount
        /// row.
        /// </summary>
        public string[] carType = null;
        public string[] txtStar = null;
        public string[] txtEnd = null;

        //金额
        public string[] money = null;

        //实物
        public string[] goodsName = null;
        /// <summary>
        /// minCount holds goods counts; manCount, disCount and monCount hold full-reduction,
        /// discount and cash counts.
        /// </summary>
        public string[] minCount = null;
        public string[] manCount = null;
        public string[] disCount = null;
        public string[] monCount = null;
        /// <summary>
        /// Total of all valid counts, set in btnSubmit_Click and used as the divisor for every
        /// ratio.
        /// </summary>
        public int sumCount = 0;
        public string[] maxMoney = null;
        // set when a prize row is refused; the edit is then not kept
        private bool saveFailed = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetString("id");
            action = DTRequest.GetString("action");
            // GetValues gives an array with one entry per posted field of that name, or null if
            // none was posted.
            amount = Request.Form.GetValues("Amount");
            minAmount = Request.Form.GetValues("MinAmount");
            rebeat = Request.Form.GetValues("Rebeat");
            carType = Request.Form.GetValues("carType");
            txtStar = Request.Form.GetValues("txtStar");
            txtEnd = Request.Form.GetValues("txtEnd");
            money = Request.Form.GetValues("crash");
            goodsName = Request.Form.GetValues("goodsName");
            minCount = Request.Form.GetValues("minCount");
            manCount = Request.Form.GetValues("ManCount");
            disCount = Request.Form.GetValues("DisCount");
            monCount = Request.Form.GetValues("MonCount");
            maxMoney = Request.Form.GetValues("MaxMoney");
            carlist = new CarTypeDictionaryService().GetCarListByStatus();
            if (!IsPostBack)
            {
                Show();
            }

        }
        public void Show()
        {
            // With no id there is nothing to load and the form stays empty.
            if (id != "")
            {
                var obj = new ActivitySweepstakesSettingsService().GetModelById(StringExt.ToGuid(id));
                txtCode.Text = obj.code;
                txtTimeoutDay.Text = obj.intervalDays.ToString();

                //隐藏域赋值
                //现金
                var AmountSetting = new ActivitySweepstakesAmountSettingService().GetListById(id.ToGuid());
                //满减
                var ManJianSetting = new ActivitySweepstakesManJianSettingService().GetListById(id.ToGuid());
                //折扣
                var DiscuntSetting = new ActivitySweepstakesDiscuntSettingService().GetListById(id.ToGuid());
                var MaterialSetting = new ActivitySweepstakesMaterialSettingService().GetListById(id.ToGuid());

                string strMunJianT = string.Empty;
                string strMunJianD = string.Empty;
                string strMunJianA = string.Empty;
                // Two rows of 100/20/5 and 200/50/3 give hidTotalAmount "100,200", hidDisAmount
                // "20,50" and hidManCount "5,3".
                if (ManJianSetting != null)
                {
                    foreach (var item in ManJianSetting)
                    {
                        strMunJianT += item.totalAmount.ToString() + ",";
                        strMunJianD += item.discountAmount.ToString() + ",";
                        strMunJianA += item.count.ToString() + ",";
                    }
                    this.hidTotalAmount.Value = strMunJianT.TrimEnd(',');
                    this.hidDisAmount.Value = strMunJianD.TrimEnd(',');
                    this.hidManCount.Value = strMunJianA.TrimEnd(',');
                }
                string strDiscountCarType = string.Empty;
                string strDiscountStar = string.Empty;
                string strDiscountEnd = string.Empty;
                string strDiscountDisc = string.Empty;
                string strMaxDiscountA = string.Empty;
                string strDiscountItemA = string.Empty;
                if (DiscuntSetting != null)
                {
                    foreach (var item in DiscuntSetting)
                    {
                        strDiscountCarType += item.cartype.ToString() + ",";
                        // A row with neither date clears the date lists built so far instead of
                        // adding an empty slot.
                        if (item.startTime == null && item.endTime == null)
                        {
                            strDiscountStar = "";
                            strDiscountEnd = "";
                        }
                        else
                        {
                            // If only one date is set, the other list gets an empty slot before
                            // its comma.
                            strDiscountStar += item.startTime?.ToString("yyyy-MM-dd") + ",";
                            strDiscountEnd += item.endTime?.ToString("yyyy-MM-dd") + ",";
                        }

                        strDiscountDisc += item.discount.ToString() + ",";
                        strDiscountItemA += item.count.ToString() + ",";
                        strMaxDiscountA += item.maxDiscountAmount.ToString() + ",";
                    }
                    this.hidCarType.Value = strDiscountCarType.TrimEnd(',');
                    this.hidStatTime.Value = strDiscountStar.TrimEnd(',');
                    this.hidEndTime.Value = strDiscountEnd.TrimEnd(',');
                    this.hidDiscount.Value = strDiscountDisc.TrimEnd(',');
                    this.hidCount.Value = strDiscountItemA.TrimEnd(',');
                    this.hidMaxMoney.Value = strMaxDiscountA.TrimEnd(',');
                }
                string strAmount = string.Empty;
                string strAmountA = string.Empty;
                if (AmountSetting != null)
                {
                    foreach (var item in AmountSetting)
                    {
                        strAmount += item.amount.ToString() + ",";
                        strAmountA += item.count.ToString() + ",";
                    }
                    this.hidMoney.Value = strAmount.TrimEnd(',');
                    this.hidMonCount.Value = strAmountA.TrimEnd(',');
                }
                string strMaterial = string.Empty;
                string strMaterialCount = string.Empty;
                if (MaterialSetting != null)
                {
                    // Goods names and counts are joined in list order, so hidGoods and
                    // hidGoodsCount line up by position.
                    for (int i = 0; i < MaterialSetting.Count; i++)
                    {
                        strMaterial += MaterialSetting[i].name + ",";
                        strMaterialCount += MaterialSetting[i].count.ToString() + ",";
                    }
                    this.hidGoods.Value = strMaterial.TrimEnd(',');
                    this.hidGoodsCount.Value = strMaterialCount.TrimEnd(',');
                }
            }
        }
        #region 新增
        /// <summary>
        /// An existing record is deleted and re-added rather than updated, in one transaction that is
        /// kept only when every prize row is saved. Prizes are saved in a fixed order:
        /// full-reduction and discount, then cash, then goods.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The total is computed before any prize is saved because every ratio below divides by
            // it; a total of 0 is rejected before anything is saved.
            sumCount = GetSumCount();
            if (sumCount == 0)
            {
                JscriptMsg("请输入合法的参数！", "activitysweepsstakessettings_list.aspx");
                return;
            }

            // The transaction commits only if Complete is called. Disposing without it, including
            // after an exception, rolls back the delete and every add.
            using var scope = new System.Transactions.TransactionScope();
            var model = new ActivitySweepstakesSettingsService().GetModelById(id.ToGuid());

            if (model == null)
            {
                model = new ActivitySweepstakesSettings();
            }
            else
            {
                // The old record is removed here, and the model object is then added again below
                // with fresh values.
                new ActivitySweepstakesSettingsService().DeleteById(id.ToGuid());
            }
            model.code = txtCode.Text.Trim();
            model.createTime = DateTime.Now;
            // A non-integer interval throws here. The scope is then left without Complete, so the
            // delete is rolled back.
            model.intervalDays = int.Parse(txtTimeoutDay.Text);
            model.status = 1;

            // model.id is passed as the parent id for every prize and detail row that follows.
            new ActivitySweepstakesSettingsService().Add(model);

            // Each group runs even if an earlier group set saveFailed.
            this.SaveActivitySweepstakesManJianAndDiscount(model.id, sumCount);

            this.SaveActivitySweepstakesAmount(model.id, sumCount);

            this.SaveActivitySweepstakesMaterial(model.id, sumCount);
            if (!saveFailed)
            {
                scope.Complete();
            }
        }

        /// <summary>
        /// 保存扫码抽奖活动配置,满减设置,折扣设置
        /// </summary>
        /// <param name="activityId">扫码抽奖活动ID</param>
        public void SaveActivitySweepstakesManJianAndDiscount(Guid activityId, int sumCount)
        {

            //获取满减信息
            for (int i = 0; i < amount.Length; i++)
            {
                // Amounts must be numbers and counts whole numbers, so the parses below succeed.
                if (amount[i] != "" && minAmount[i] != "" && manCount[i] != "" && Regex.IsMatch(amount[i], "^[+-]?(\\d+[.]?\\d*|[.]\\d+)$") && Regex.IsMatch(minAmount[i], "^[+-]?(\\d+[.]?\\d*|[.]\\d+)$") && Regex.IsMatch(manCount[i], "^[+-]?\\d+$"))
                {
                    var manModel = new ActivitySweepstakesManJianSetting();
                    manModel.ActivitySweepstakesSettingId = activityId;
                    // minAmount goes to discountAmount and amount goes to totalAmount.
                    manModel.discountAmount = decimal.Parse(minAmount[i]);
                    manModel.totalAmount = decimal.Parse(amount[i]);
                    manModel.updateTime = DateTime.Now;
                    manModel.count = int.Parse(manCount[i]);
                    new ActivitySweepstakesManJianSettingService().Add(manModel);

                    // The ratio is count over total: 5 of 20 gives 0.25. Rounding to 2 places
                    // happens in SaveActivitySweepstakesDetail.
                    SaveActivitySweepstakesDetail(activityId, manModel.id, decimal.Parse(manCount[i]) / sumCount);
                }
                else
                {
                    // A bad row stops this group; the cash and goods groups are still run by the
                    // caller, and nothing of the save is kept.
                    saveFailed = true;
                    JscriptMsg("请输入合法的参数！", "activitysweepsstakessettings_list.aspx");
                    return;
                }
            }

            for (int j = 0; j < rebeat.Length; j++)
            {
                // Empty maxMoney fails the number pattern, because the pattern needs at least one
                // digit.
                if (rebeat[j] != "" && disCount[j] != "" && carType[j] != "" && Regex.IsMatch(rebeat[j], "^[+-]?(\\d+[.]?\\d*|[.]\\d+)$") && Regex.IsMatch(disCount[j], "^[+-]?\\d+$") && Regex.IsMatch(maxMoney[j], "^[+-]?(\\d+[.]?\\d*|[.]\\d+)$"))
                {
                    var discuntModel = new ActivitySweepstakesDiscuntSetting();
                    //折扣券
                    discuntModel.discount = Math.Round(decimal.Parse(rebeat[j]), 1);
                    // An empty start or end date is stored as no date; an unparsable car type or
                    // date still throws here.
                    discuntModel.cartype = Guid.Parse(carType[j]);
                    discuntModel.startTime = txtStar[j] == "" ? (DateTime?)null : DateTime.Parse(txtStar[j]);
                    discuntModel.endTime = txtEnd[j] == "" ? (DateTime?)null : DateTime.Parse(txtEnd[j]);
                    discuntModel.updateTime = DateTime.Now;
                    discuntModel.count = int.Parse(disCount[j]);
                    discuntModel.maxDiscountAmount = decimal.Parse(maxMoney[j]);
                    discuntModel.ActivitySweepstakesSettingId = activityId;
                    new ActivitySweepstakesDiscuntSettingService().Add(discuntModel);

                    SaveActivitySweepstakesDetail(activityId, discuntModel.id, decimal.Parse(disCount[j]) / sumCount);
                }
                else
                {
                    saveFailed = true;
                    JscriptMsg("请输入合法的参数！", "activitysweepsstakessettings_list.aspx");
                    return;
                }
            }
        }

        /// <summary>
        /// 保存现金设置
        /// </summary>
        /// <param name="activityId"></param>
        public void SaveActivitySweepstakesAmount(Guid activityId, int sumCount)
        {

            // A group with no posted rows adds nothing and leaves saveFailed unchanged.
            for (int i = 0; i < money.Length; i++)
            {

                if (money[i] != "" && monCount[i] != "" && Regex.IsMatch(money[i], "^[+-]?(\\d+[.]?\\d*|[.]\\d+)$") && Regex.IsMatch(monCount[i], "^[+-]?\\d+$"))
                {
                    var model = new ActivitySweepstakesAmountSetting();
                    model.ActivitySweepstakesSettingId = activityId;
                    model.amount = decimal.Parse(money[i]);
                    model.createTime = DateTime.Now;
                    // Every cash row is stored with isMarkWx set to true.
                    model.isMarkWx = true;
                    model.count = int.Parse(monCount[i]);
                    new ActivitySweepstakesAmountSettingService().Add(model);

                    SaveActivitySweepstakesDetail(activityId, model.id, decimal.Parse(monCount[i]) / sumCount);
                }
                else
                {
                    saveFailed = true;
                    JscriptMsg("请输入合法的参数！", "activitysweepsstakessettings_list.aspx");
                    return;
                }

            }
        }

        /// <summary>
        /// 保存实物设置
        /// </summary>
        /// <param name="activityId"></param>
        public void SaveActivitySweepstakesMaterial(Guid activityId, int sumCount)
        {

            for (int i = 0; i < goodsName.Length; i++)
            {
                // The goods name only has to be non-empty; only its count is checked against a
                // pattern.
                if (goodsName[i] != "" && minCount[i] != "" && Regex.IsMatch(minCount[i], "^[+-]?\\d+$"))
                {
                    var model = new ActivitySweepstakesMaterialSetting();
                    model.ActivitySweepstakesSettingId = activityId;
                    model.name = goodsName[i];
                    model.count = int.Parse(minCount[i]);
                    model.createTime = DateTime.Now;
                    new ActivitySweepstakesMaterialSettingService().Add(model);

                    SaveActivitySweepstakesDetail(activityId, model.id, decimal.Parse(minCount[i]) / sumCount);
                }
                else
                {
                    saveFailed = true;
                    JscriptMsg("请输入合法的参数！", "activitysweepsstakessettings_list.aspx");
                    return;
                }
            }
            // Reached whenever every goods row passes, whatever saveFailed holds at that point.
            JscriptMsg("保存成功！", "activitysweepsstakessettings_list.aspx");
        }
        /// <summary>
        /// 保存扫码抽奖活动详情
        /// </summary>
        /// <param name="activityId">扫码抽奖活动ID</param>
        /// <param name="activityItemId">扫码抽奖活动项目ID 当扫码抽奖类型为满减时项目ID为ActivitySweepstakesManJianSetting.id</param>
        /// <param name="percentage">百分比</param>
        public void SaveActivitySweepstakesDetail(Guid activityId, Guid activityItemId, decimal percentage)
        {
            var model = new ActivitySweepstakesDetailSettings();
            model.activitySweepstakesSettingsId = activityId;
            model.activitySweepstakesSettingsItemId = activityItemId;
            // Stored to 2 places: 1 of 3 gives 0.33, and 0.125 gives 0.12 under
            // round-half-to-even.
            model.ratio = Math.Round(percentage, 2);
            new ActivitySweepstakesDetailSettingsService().Add(model);
        }
        #endregion
        /// <summary>
        /// 获取人数总数
        /// </summary>
        public int GetSumCount()
        {
            // Example: manCount {"5","3"}, disCount {"2"}, monCount {"10"} and minCount {""} give
            // 20.
            int countManCount = 0;
            int countDesCount = 0;
            int countMonCount = 0;
            int countminCount = 0;
            for (int i = 0; i < manCount.Length; i++)
            {
                // The pattern allows a sign, so "5" and "-5" sum to 0 and the submit is refused. A
                // digit string beyond int range throws from int.Parse.
                if (manCount[i] != "" && Regex.IsMatch(manCount[i], "^[+-]?\\d+$"))
                {
                    // Only whole-number counts are added; other values are skipped here.
                    countManCount += int.Parse(manCount[i]);
                }
            }
            for (int i = 0; i < disCount.Length; i++)
            {
                if (disCount[i] != "" && Regex.IsMatch(disCount[i], "^[+-]?\\d+$"))
                {
                    countDesCount += int.Parse(disCount[i]);
                }
            }
            for (int i = 0; i < monCount.Length; i++)
            {
                if (monCount[i] != "" && Regex.IsMatch(monCount[i], "^[+-]?\\d+$"))
                {
                    countMonCount += int.Parse(monCount[i]);
                }
            }
            for (int i = 0; i < minCount.Length; i++)
            {
                if (minCount[i] != "" && Regex.IsMatch(minCount[i], "^[+-]?\\d+$"))
                {
                    countminCount += int.Parse(minCount[i]);
                }
            }
            return countManCount + countDesCount + countMonCount + countminCount;
        }
    }
}
