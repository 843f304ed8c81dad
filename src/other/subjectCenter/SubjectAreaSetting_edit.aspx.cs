/*
 * Links chosen exam questions to a city and car-type pairing and lists the questions for that
 * pairing. Page_Load takes the area id and car id from the query string and the picked question
 * ids from Session["checkId"], which subject_list stores. On first load the dropdowns are bound
 * before Show, so Show can select the stored pairing's items. The question list comes from the
 * session picks when there are any, otherwise from the saved pairing, paged by a cookie-held size.
 * Saving rewrites the pairing's rows from the picks, and the click handler then clears the session
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class SubjectAreaSetting_edit : ManagePage
    {
        public string id = string.Empty;
        public string pageCode = "SubjectAreaSetting_edit";
        public string action = string.Empty;
        public Guid carId = Guid.Empty;
        /// <summary>
        /// Question ids picked on subject_list; null when the session holds none, which both
        /// listing and saving treat as no picks.
        /// </summary>
        public string[] checkid;
        protected void Page_Load(object sender, EventArgs e)
        {
            id=Request.QueryString["id"];
            carId = Request.QueryString["carId"].ToGuid();

            checkid =(string[])Session["checkId"];

            action = DTRequest.GetString("action").ToLower();
            if (!IsPostBack)
            {
                DropDownListBind();
                Show();

                // In show mode the question block and the submit button are hidden, leaving a
                // read-only view.
                if (action =="show")
                {
                    subject.Visible = false;
                    btnSubmit.Visible = false;
                }
                // Outside add mode the pairing is fixed: the dropdowns only display the pairing
                // that Show selected.
                if (action!="add")
                {
                    ddlOpenCar.Enabled =false;
                    ddlOpenCity.Enabled =false;
                }
            }
        }
        public void Show()
        {
            // Looks the pairing up by the query-string area id and car id. A null result leaves
            // the placeholders selected but is still passed on, so session picks can be listed
            // without a stored pairing.
            var model = new SubjectAreaSettingService().GetModelByAreaId(id,carId);
            if (model!=null)
            {
                var li = ddlOpenCar.Items.FindByValue(model.carTypeId.ToString());
                if (li != null)
                {
                    li.Selected = true; 
                }
                var li2 = ddlOpenCity.Items.FindByValue(model.areaId);
                if (li2 != null)
                {
                    li2.Selected = true;
                }
                
            }
            GetSubjectListByAreaIdAndCarTypeId(model);
        }

        private void GetSubjectListByAreaIdAndCarTypeId(SubjectAreaSetting model)
        {
            //当前分页
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            int totalCount = 0;
            // Session picks win over stored rows: every picked id is loaded and bound at once,
            // pageIndex and pageSize are not applied, and totalCount only sizes the pager.
            // Example: three picks bind three rows with totalCount 3.
            if (checkid!=null)
            {
                var sublist=new List<V_SubjectInfo>();
                foreach (string i in checkid)
                {
                    var subModel = new V_SubjectInfoService().GetModelById(i.ToGuid());
                    sublist.Add(subModel);
                }
                totalCount = checkid.Length;
                rptList.DataSource = sublist;
                rptList.DataBind();
            }
            else
            {
                // With no picks and no stored pairing nothing is bound, and totalCount stays 0.
                if (model!=null)
                {
                    var Page=new V_SubjectAreaInfoService().GetListByAraeIdAndCarId(pageIndex, pageSize, model.areaId, model.carTypeId);
                    totalCount = new V_SubjectAreaInfoService().GetTotalCountByAreaIdAndCarId(model.areaId, model.carTypeId);
                    rptList.DataSource = Page.Items;
                    rptList.DataBind();
                }
            }
           
            txtPageNum.Text = pageSize.ToString();

            // Page links carry id and carId, so moving between pages reloads the same pairing.
            string linkWebForm = Utils.CombUrlTxt("SubjectAreaSetting_edit.aspx", "page={0}&id={1}&carId={2}", "__id__", HttpUtility.UrlEncode(id),carId.ToString());
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, totalCount, linkWebForm, 8);
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveSubjectAreaSetting();
            // Clearing after the save stops the picks from reappearing, so the next visit lists
            // the stored rows instead.
            Session["checkId"] = null;
        }

        private void SaveSubjectAreaSetting()
        { 
            string strcar=ddlOpenCar.SelectedValue;
            // The values tested are the placeholders that DropDownListBind inserts at index 0:
            // Guid.Empty for car and -1 for city.
            if ((strcar.Contains(Guid.Empty.ToString()) || ddlOpenCity.SelectedValue.Contains("-1")))
            {
                JscriptMsg("请选择车型或者城市！", "SubjectAreaSetting_list.aspx");
            }
            else
            {
                // The lookup uses the dropdown values, not the query string, so in add mode it
                // finds any existing row for the chosen pairing.
                var model = new SubjectAreaSettingService().GetModelByAreaId(ddlOpenCity.SelectedValue, ddlOpenCar.SelectedValue.ToGuid());
                if (model == null)
                {
                    model = new SubjectAreaSetting();

                }
                else if (checkid != null)
                {
                    // Only a save with picked questions replaces the pairing's rows.
                    new SubjectAreaSettingService().DeleteByAreaIdAndCarId(ddlOpenCity.SelectedValue, ddlOpenCar.SelectedValue.ToGuid());
                }
                // The same model instance is filled and passed to Add once per picked id. Example:
                // picks a and b give two Add calls, with subjectId a and then b.
                if (checkid != null)
                {
                    foreach (string i in checkid)
                    {
                        model.carTypeId = ddlOpenCar.SelectedValue.ToGuid();
                        model.areaId = ddlOpenCity.SelectedValue;
                        model.subjectId = Guid.Parse(i.ToString());
                        model.createTime = DateTime.Now;
                        new SubjectAreaSettingService().Add(model);
                    }
                }
                else
                {
                    JscriptMsg("没有选择题目,无法进行保存！", "SubjectAreaSetting_list.aspx");
                    return;
                }
                JscriptMsg("保存成功！", "SubjectAreaSetting_list.aspx");
            }

        }
        /// <summary>
        /// A null id throws at ToString; the name is read straight from the looked-up record.
        /// </summary>
        public string GetSubjectCategoryName(object id)
        {
            return new SubjectCategoryService().GetModelById(id.ToString()).name;
        }
        public string GetSubjectLeavelName(object id)
        {
            return new SubjectLeavelService().GetModelById(id.ToString()).name;
        }
        public string GetSubjectTypeName(object id)
        {
            return new SubjectTypeService().GetModelById(id.ToString()).name;
        }
        /// <summary>
        /// Each list gets a placeholder at index 0 whose value SaveSubjectAreaSetting rejects.
        /// Binding must happen before Show, which selects items by value.
        /// </summary>
        public void DropDownListBind()
        {
            var carList = new CarTypeDictionaryService().GetCarListByStatus();
            carList.Insert(0, new CarTypeDictionary() { id = Guid.Empty, name = "请选择车型" });
            ddlOpenCar.DataSource = carList;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "id";
            ddlOpenCar.DataBind();

            var cityList = new AreaService().GetAreaListByStatus();
            cityList.Insert(0, new Area() { cityId=-1, name = "请选择城市" });
            ddlOpenCity.DataSource = cityList;
            ddlOpenCity.DataTextField = "name";
            ddlOpenCity.DataValueField = "cityId";
            ddlOpenCity.DataBind();
        }

        /// <summary>
        /// Page size comes from a cookie keyed by pageCode. Missing, unparsable or non-positive
        /// values fall back to the given default of 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            if (Int32.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
                if (pagesize > 0)
                    return pagesize;
            return _default_size;
        }

        /// <summary>
        /// Only a positive whole number is written to the cookie. The redirect goes to the bare
        /// page URL, so id, carId and action are not carried into the reload.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageSize;
            if (Int32.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("SubjectAreaSetting_edit.aspx");
        }
    }
}
