/*
 * Edit form for a worker VIP group setting and its area and worker-type links. Page_Load reads the
 * id from the query string and loads the area and worker-type lists on every request. On a first
 * GET with action=edit, it fills the controls from the stored setting. Saving parses the numbers
 * first, saves the setting, replaces its old link rows, and adds a new link row for each area,
 * worker type and item combination.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class workergroupsetting_edit : ManagePage
    {
        public List<Area> areaList = new List<Area>();
        public List<WorkerTypeDictionary> carDataInfo = new List<WorkerTypeDictionary>();

        /// <summary>
        /// The id from the query string is used for both loading and saving, so a save without an
        /// edit id creates a new setting.
        /// </summary>
        public Guid id = Guid.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            id = StringExt.ToGuid(Request.QueryString["id"]);
            string action = DTRequest.GetString("action").ToLower();
            // These lists are reloaded on every request, including postbacks.
            areaList = new AreaService().GetAreaListByStatus();
            carDataInfo = new WorkerTypeDictionaryService().GetWorkerListByStatus();
            if (!IsPostBack)
            {
                if (action == "edit")
                {
                    show();
                }
            }
        }

        public void show()
        {
            WorkerVIPGroupSetting model = new WorkerVIPGroupSettingService().GetModelById(id);
            List<WorkerVIPGroupSettingCorrelation> model2 = new WorkerVIPGroupSettingCorrelationService().GetListById(id.ToString());

            // Controls are filled only when a setting with this id exists. Otherwise the form
            // keeps its defaults.
            if (model != null)
            {
                List<CurrentClass> ccs = new List<CurrentClass>();
                foreach (var item in model2)
                {
                    CurrentClass cc = new CurrentClass();
                    cc.areaId = item.areaId;
                    cc.WorkerTypeId = item.workerTypeId.ToString();
                    ccs.Add(cc);
                }
                string AreaId = string.Empty;
                string AreaName = string.Empty;
                // The stored links are turned into id and name lists through ref parameters, which
                // go into the hidden fields that saving reads back.
                new AreaService().GetAreaNamesByIds(ccs, ref AreaId, ref AreaName);
                this.hfId.Value = AreaId;
                this.hfArea.Value = AreaName;

                string CarTypeId = string.Empty;
                string CarTypeName = string.Empty;
                new WorkerTypeDictionaryService().GetWorkerTypeNameById(ccs, ref CarTypeId, ref CarTypeName);
                this.hfCarId.Value = CarTypeId;
                this.hfCar.Value = CarTypeName;
                this.txtServiceDay.Text = model.serviceDay.ToString();
                this.txtName.Text = model.name;
                this.txtAmount.Text = model.amount.ToString();
                this.txtDiscountAmount.Text = model.discountAmount.ToString();
                this.rbLock.SelectedValue = model.status.ToString();
                this.rbUserGroup.SelectedValue = model.userGroup.ToString();
                this.tbaddOrderRemark.Text = model.addOrderRemark;
                hidvalue.Value = model.packageDetail;
            }
        }

        private void SaveWorkerVIPGroupSetting()
        {
            // decimal.Parse and Convert.ToInt32 throw on blank or non-numeric input; nothing is
            // saved or deleted in that case.
            decimal amount = decimal.Parse(this.txtAmount.Text);
            // Parsing comes before any lookup, so bad numbers stop the save before the old links
            // are deleted.
            decimal discountAmount = decimal.Parse(this.txtDiscountAmount.Text);
            int serviceDay = Convert.ToInt32(this.txtServiceDay.Text);
            WorkerVIPGroupSetting model = new WorkerVIPGroupSettingService().GetModelById(id);
            if (model == null)
            {
                model = new WorkerVIPGroupSetting();
            }
            else
            {
                // For an existing setting, the old link rows are removed first, so saving replaces
                // the links instead of adding to them.
                new WorkerVIPGroupSettingCorrelationService().DeleteById(id);
            }
            WorkerVIPGroupSettingCorrelation m2 = new WorkerVIPGroupSettingCorrelationService().GetModelById(model.id);
            if (m2 == null)
            {
                m2 = new WorkerVIPGroupSettingCorrelation();
            }
            model.name = this.txtName.Text;
            model.amount = amount;
            model.discountAmount = discountAmount;
            model.status = StringExt.ToInt(this.rbLock.SelectedValue);
            model.userGroup = StringExt.ToInt(this.rbUserGroup.SelectedValue);
            model.addOrderRemark = this.tbaddOrderRemark.Text.Trim();
            model.uniqCodeId = null;
            // The creation time is set again on every save, including edits.
            model.createTime = DateTime.Now;
            model.remorks = "";
            model.serviceDay = serviceDay;
            model.packageDetail = this.hidvalue.Value;
            new RENVENIX.Content.Service.WorkerVIPGroupSettingService().Save(model);

            string AreaId = string.Empty;
            string CarTypeId = string.Empty;
            // Area and worker-type ids are looked up again from the names in the hidden fields,
            // not taken from hfId and hfCarId.
            new AreaService().GetAreaIdByName(this.hfArea.Value, ref AreaId);
            new WorkerTypeDictionaryService().GetWorkerTypeIdByName(this.hfCar.Value, ref CarTypeId);

            // Each list has its trailing comma removed and is split on commas. An empty list still
            // yields one empty entry, so it runs once. For example, 2 areas, 3 types and "a,b,"
            // give 2×3×2 = 12 Add calls, all using the same m2 object.
            foreach (var Areaitem in AreaId.TrimEnd(',').Split(','))
            {
                foreach (var Yitem in CarTypeId.TrimEnd(',').Split(','))
                {
                    foreach (var Citem in hfItemId.Value.TrimEnd(',').Split(','))
                    {
                        m2.areaId = Areaitem;
                        m2.workerTypeId = StringExt.ToGuid(Yitem);
                        m2.userVIPGroupSettingId = model.id;
                        m2.remorks = "";
                        new WorkerVIPGroupSettingCorrelationService().Add(m2);
                    }
                }
            }
            // The success message is shown only after every link row has been added, and then the
            // list page is opened.
            this.JscriptMsg("保存成功", "Workergroupsetting_list.aspx");
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveWorkerVIPGroupSetting();
        }
    }
}
