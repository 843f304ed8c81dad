/*
 * Admin edit page for one worker type record. On the first request it binds the package list into
 * serverContent. It then loads the record whose key is the "id" query value, or starts a blank
 * one, and Show copies its fields into the form. On submit the handler loads the record again by
 * id. A new record gets its code as the highest existing code plus one and an insert time. The
 * handler then copies every control back onto the record, saves it and shows a message that leads
 * to the list page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common;
namespace RENVENIX.Web.admin.other
{
    public partial class workertype_edit : ManagePage
    {
        #region 赋值
        /// <summary>
        /// Set only during the first load, never on postback, so Show only has data to work with
        /// right after Page_Load fills it.
        /// </summary>
        WorkerTypeDictionary model = null;
        public List<Package> packlist = new List<Package>();

        /// <summary>
        /// Public fields can be read by the page markup; imgCar holds the picture HTML built in
        /// Show.
        /// </summary>
        public string action = "";
        public string id;
        public string imgCar = string.Empty;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            // Binding and filling only on the first request lets postbacks keep the values the
            // user typed and checked through view state; rebinding here would overwrite them
            // before btnSubmit_Click reads them.
            if (!IsPostBack)
            {
                Bindata();

                model = new RENVENIX.Content.Service.WorkerTypeDictionaryService().GetModel(StringExt.ToGuid(id));
                // No record for the id, as when adding a new one, gives an empty form from a
                // default model.
                if (model == null)
                {
                    model = new WorkerTypeDictionary();
                }

                Show();
            }
        }
        private void Bindata()
        {
            remarksCont.DataTextField = "featureName";
            remarksCont.DataValueField = "id";
            remarksCont.DataBind();
            packlist = new RENVENIX.Content.Service.PackageService().GetList();

            serverContent.DataSource = packlist;
            serverContent.DataTextField = "name";
            serverContent.DataValueField = "id";
            serverContent.DataBind();
        }

        #region 显示数据
        //显示实体
        public void Show()
        {
            if (model == null) return;
            txtTitle.Text = model.name;

            txtPictureId.Text = model.picture;
            imgCar = GetPictureHtml(model?.picture, 0);

            txtServerInstration.InnerText = model.content;
            txtstandardContent.InnerText = model.serverDesc;
            txtCardName.Text = model.remorks2;

            txtCardName2.Text = model.picture1;
            txtCardName3.Text = model.picture2;

            txtCardName4.Text = model.remorks;
            // SelectedValue must match an existing item value, or ASP.NET throws when the list
            // holds items.
            rbServerJobPic.SelectedValue = model.isCanServicesItem.ToString();
            txtMinPerson.Text = model.CanServicesMinPeopleCount.ToString();
            txtMaxPerson.Text = model.CanServicesMaxPeopleCount.ToString();
            txtStandPerson.Text = model.CanServicesDefaultPeopleCount.ToString();
        }
        #endregion
        /// <summary>
        /// 提交
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            //封装类型信息
            string id = DTRequest.GetString("id");
            WorkerTypeDictionary carType = new RENVENIX.Content.Service.WorkerTypeDictionaryService().GetModel(StringExt.ToGuid(id));
            var aa = (new RENVENIX.Content.Service.WorkerTypeDictionaryService()).GetList();
            // Takes the largest stored code; with codes 3, 7 and 5 this yields 7.
            var code = aa.OrderByDescending(tempdata => tempdata.code).Select(tempdata => tempdata.code).Take(1).FirstOrDefault();
            if (carType == null)
            {
                carType = new WorkerTypeDictionary();
                carType.updateTime = null;
                carType.insertTime = DateTime.Now;
                // Only new records get a code, so with 7 as the highest the new one becomes 8;
                // edits keep their code.
                carType.code = Convert.ToInt32(code.ToString()) + 1;
            }
            else
            {
                carType.updateTime = DateTime.Now;
            }
            carType.name = txtTitle.Text;
            carType.remorks2 = txtCardName.Text;
            // int.Parse throws on empty or non-numeric text, which ends the handler before Save
            // runs.
            carType.isCanServicesItem = int.Parse(rbServerJobPic.SelectedValue);
            carType.picture = txtPictureId.Text;

            carType.picture1 = txtCardName2.Text;
            carType.picture2 = txtCardName3.Text;
            carType.remorks = txtCardName4.Text;

            carType.CanServicesMinPeopleCount = int.Parse(txtMinPerson.Text);
            carType.CanServicesMaxPeopleCount = int.Parse(txtMaxPerson.Text);
            carType.CanServicesDefaultPeopleCount = int.Parse(txtStandPerson.Text);
            carType.content = txtServerInstration.InnerText;
            carType.serverDesc = txtstandardContent.InnerText;

            new RENVENIX.Content.Service.WorkerTypeDictionaryService().Save(carType);
            // Shown only after Save returns, then the browser moves to the list page.
            JscriptMsg("保存成功！", "workertype_list.aspx");
        }
    }
}
