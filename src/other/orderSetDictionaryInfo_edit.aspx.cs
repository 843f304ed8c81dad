/*
 * Admin page for editing one order dictionary entry, opened with its "id" in the query string. On
 * first load it checks view rights, collects the names of active areas ordered by city, loads the
 * entry (or a blank one) and copies its fields into the form. On submit it rejects a title already
 * used for the same areas and type, builds a new record from the form, keeps the stored id when
 * editing, saves it and returns to the list page with any "type" query value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class orderSetDictionaryInfo_edit : ManagePage
    {
        public OrderDictionary model = new OrderDictionary();
        /// <summary>
        /// Refilled on every request, postbacks included, because Page_Load fills it before the
        /// IsPostBack check.
        /// </summary>
        public List<string> areaList = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel("orderSetDictionaryInfo_list", DTEnums.ActionEnum.View.ToString());


            var list = (new AreaService()).GetList().Where(m => m.status == (int)RENVENIX.Common.DTEnums.StatusEnum.Ok)
               .OrderBy(m => m.cityId);

            foreach (RENVENIX.Content.Model.Area item in list)
            {
                areaList.Add(item.name);
            }


            if (!IsPostBack)
            {
                string id = DTRequest.GetString("id");
                // When no entry matches the id, a blank entry is shown, so its id stays
                // Guid.Empty.
                model = (new OrderDictionaryService()).GetModel(id.ToGuid()) ?? new OrderDictionary();
                Show();
            }
        }

        public void Show()
        {
            txtTitle.Text = model.value;
            txtSort.Text = model.sortId.ToString();
            ddlDictionaryTypeDesc.SelectedValue = model.type.ToString();
            ddlOrderTypes.SelectedValue = model.userType.ToString();
            txtRemorks.Text = model.flag;
            hfArea.Value = model.areas;
            hfId.Value = model.id.ToString();
            hfValue.Value = model.status.ToString();
            txtPercentage.Text = model.correspSouce.ToString();
            // Star level is loaded only for type 2, just as submit reads star and percentage only
            // for type 2.
            if (model.type == 2)
            {
                ddlStarLevel.SelectedValue = model.star.ToString();
            }
            ddlReasonType.SelectedValue = model.reasonType.ToString();


        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The second condition lets an entry keep its own title, so saving an edit without
            // renaming it is not a duplicate.
            bool isRepeatTitle = new OrderDictionaryService().IsRepeatTitle(txtTitle.Text, hfArea.Value, ddlDictionaryTypeDesc.SelectedValue)
                && new OrderDictionaryService().GetModel(DTRequest.GetString("id").ToGuid())?.value != txtTitle.Text;

            if (isRepeatTitle)
            {
                JscriptMsg("说明不能重复！", "");
                return;
            }


            // model is only loaded on the first request, so on postback it is a fresh object with
            // an empty id and must be reloaded from the query id.
            if (model != null && model.id.Equals(Guid.Empty))
            {
                if (!Guid.Empty.Equals(DTRequest.GetString("id").ToGuid()))
                {
                    model = (new OrderDictionaryService()).GetModel(DTRequest.GetString("id").ToGuid());
                }
            }

            OrderDictionary info = new OrderDictionary
            {
                type = Convert.ToInt32(ddlDictionaryTypeDesc.SelectedValue),
                value = txtTitle.Text.Trim(),
                status = (int)DTEnums.StatusEnum.Ok,
                sortId = Convert.ToInt32(txtSort.Text.Trim()),
                areas = hfArea.Value,
                flag = txtRemorks.Text.Trim(),
                createTime = DateTime.Now,
                userType = Convert.ToInt32(ddlOrderTypes.SelectedValue),
                reasonType = Convert.ToInt32(ddlReasonType.SelectedValue),
            };

            // Overrides the Ok status set above with the status the form held at load.
            info.status = Convert.ToInt32(hfValue.Value);

            if (ddlDictionaryTypeDesc.SelectedValue == "2")
            {
                info.star = Convert.ToInt32(ddlStarLevel.SelectedValue);
                info.correspSouce = Convert.ToDecimal(txtPercentage.Text);
            }



            // Only an existing entry passes its id to both id and uniqId; a new entry keeps the
            // defaults.
            if (!model.id.Equals(Guid.Empty))
            {
                info.id = model.id;
                info.uniqId = model.id;
            }

            (new OrderDictionaryService()).Save(info);
            JscriptMsg("操作成功！", string.IsNullOrEmpty(DTRequest.GetString("type"))
            ? "orderSetDictionaryInfo_list.aspx" : "orderSetDictionaryInfo_list.aspx?type=" + DTRequest.GetString("type"));
        }
    }
}
