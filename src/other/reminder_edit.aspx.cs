/*
 * Edits a reminder notice that is stored as one record per area. The id from the query string
 * loads the record. In edit mode Show fills the form and gathers the areas of every record with
 * the same content into two hidden fields, as comma-terminated lists of city ids and area names.
 * On submit, an existing record leads to DeleteByContent being called with the id, then one record
 * is added for each area name in the hidden name list.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class reminder_edit : RENVENIX.Web.admin.ManagePage
    {
        /// <summary>
        /// Set only on the first load and null during postbacks, so the submit handler loads the
        /// record again itself.
        /// </summary>
        private Reminder model;
        protected HtmlForm form1;
        protected HiddenField hfId;
        protected HiddenField hfArea;
        protected TextBox txtDescribetion;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected HtmlInputCheckBox chkOften;
        protected CheckBoxList chkRecived;
        protected DropDownList ddlOrderTypes;
        protected Button btnSubmit;
        public List<Area> areaList = new List<Area>();
        public string action = string.Empty;
        public string id = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.action = DTRequest.GetString("action");
            this.id = DTRequest.GetString("id");
            this.areaList = new AreaService().GetAreaListByStatus();
            if (!this.IsPostBack)
            {
                this.model = new ReminderService().GetModel(this.id);
                if (this.model == null)
                {
                    this.model = new Reminder();
                }
                if (this.action == "edit")
                {
                    this.Show();
                }
            }
        }

        private void Show()
        {
            this.txtDescribetion.Text = this.model.content;
            this.txtStar.Text = this.model.startTime.ToString();
            this.txtEnd.Text = this.model.endTime.ToString();
            this.ddlOrderTypes.SelectedValue = this.model.orderTypes.ToString();
            this.chkOften.Checked = this.model.isThoughtout;
            if (this.model.reciveType != null)
            {
                // reciveType is a comma list such as "1,3,"; each part ticks every checkbox with
                // an equal value.
                string[] array = this.model.reciveType.Split(',');
                foreach (string text in array)
                {
                    for (int j = 0; j < this.chkRecived.Items.Count; j++)
                    {
                        if (this.chkRecived.Items[j].Value.Equals(text))
                        {
                            this.chkRecived.Items[j].Selected = true;
                        }
                    }
                }
            }
            List<Reminder> listByContent = new ReminderService().GetListByContent(this.model.content);
            if (listByContent != null)
            {
                foreach (Reminder item in listByContent)
                {
                    string name = new AreaService().getModelByCityId(StringExt.ToInt(item.area))?.name;
                    // Contains is a substring test on the comma list, so a repeated name is added
                    // once and a name found inside one already listed is also skipped; a city id
                    // with no area match adds nothing.
                    if (name != null && !this.hfArea.Value.Contains(name))
                    {
                        this.hfId.Value = this.hfId.Value + item.area + ",";
                        this.hfArea.Value = this.hfArea.Value + name + ",";
                    }
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Reminder reminder = new ReminderService().GetModel(this.id);
            if (reminder == null)
            {
                reminder = new Reminder();
            }
            else
            {
                new ReminderService().DeleteByContent(this.id);
            }
            // The name list ends with a comma, so "A,B," splits into A, B and an empty part; the
            // empty part is skipped and two records are added.
            string[] array = this.hfArea.Value.Split(',');
            foreach (string text in array)
            {
                if (text != "")
                {
                    reminder.content = this.txtDescribetion.Text;
                    // DateTime.Parse and int.Parse throw on text they can't read, which ends the
                    // handler before this record is added, although any delete above has already
                    // run.
                    reminder.startTime = DateTime.Parse(this.txtStar.Text);
                    reminder.endTime = DateTime.Parse(this.txtEnd.Text);
                    reminder.createTime = DateTime.Now;
                    reminder.orderTypes = int.Parse(this.ddlOrderTypes.SelectedValue);
                    if (this.chkOften.Checked)
                    {
                        reminder.isThoughtout = true;
                    }
                    else
                    {
                        reminder.isThoughtout = false;
                    }
                    string reciveTypes = string.Empty;
                    foreach (ListItem item in this.chkRecived.Items)
                    {
                        if (item.Selected)
                        {
                            // Builds the same comma-terminated form that Show splits, for example
                            // "1,3,".
                            reciveTypes = reciveTypes + item.Value + ",";
                        }
                    }
                    reminder.reciveType = reciveTypes;
                    // The area is looked up by the name from the hidden list: an unknown name
                    // stores a null area, and a found one stores its city id as text, which Show
                    // later turns back into a name.
                    Area area = new AreaService().GetArea(text);
                    string areaId;
                    if (area == null)
                    {
                        areaId = null;
                    }
                    else
                    {
                        decimal? cityId = area.cityId;
                        areaId = cityId.ToString();
                    }
                    reminder.area = areaId;
                    // The same Reminder instance is filled and passed to Add on each pass.
                    new ReminderService().Add(reminder);
                }
            }
            // With no area names listed the loop adds nothing, yet the message still shows.
            this.JscriptMsg("保存成功！", "reminder_list.aspx");
        }
    }
}
