/*
 * Edits site settings stored as string key/value pairs through SettingService. On the first
 * request each "web:" key is copied into its field. On submit, all eight fields are gathered under
 * the same keys into a new dictionary and saved in one call. A success message then returns to
 * this page and the edit is logged.
 */
using RENVENIX.Common;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Repository;
using RENVENIX.Web.user;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.manager
{
    public partial class sys_set : ManagePage
    {
        private string action = DTEnums.ActionEnum.Edit.ToString();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var dicTypes = SettingService.GetValues();
                // All the reads share one try, so if any lookup or the radio selection throws, the
                // fields after it stay unfilled and no error is shown.
                try
                {
                    txtTel.Text = dicTypes["web:tel"];
                    this.txtEmail.Text = dicTypes["web:email"];
                    this.txtBank.Text = dicTypes["web:bank"];
                    this.txtBank1.Text = dicTypes["web:bank1"];
                    this.txtBankNo.Text = dicTypes["web:bankno"];
                    this.txtAccount.Text = dicTypes["web:account"];
                    this.txtPercen.Text = dicTypes["web:percen"];
                    this.rbOpen.SelectedValue = dicTypes["web:open"];
                }
                catch { }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Every key is set on each save, and blank text boxes give empty strings rather than
            // null.
            var dicTypes = new Dictionary<string, string>();
            dicTypes["web:tel"] = this.txtTel.Text;
            dicTypes["web:email"] = this.txtEmail.Text;
            dicTypes["web:bank"] = this.txtBank.Text;
            dicTypes["web:bank1"] = this.txtBank1.Text;
            dicTypes["web:bankno"] = this.txtBankNo.Text;
            dicTypes["web:account"] = this.txtAccount.Text;
            dicTypes["web:percen"] = this.txtPercen.Text;
            dicTypes["web:open"] = this.rbOpen.SelectedValue;
            SettingService.SaveValues(dicTypes);

            JscriptMsg("修改成功！", "sys_set.aspx");
            this.AddAdminLog("Edit", "修改系统设置");
        }
    }
}
