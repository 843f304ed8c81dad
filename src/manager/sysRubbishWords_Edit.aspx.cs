/*
 * Edits the sensitive-word list, which is kept as a plain text file under App_Data. The first
 * request loads the whole file into one text box. Submitting writes that text back to the file,
 * shows a success message that returns to this page, and adds an admin log entry.
 */
using RENVENIX.Common;
using RENVENIX.Repository;
using RENVENIX.Web.user;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;

namespace RENVENIX.Web.admin.manager
{
    /// <summary>
    /// 修改敏感词
    /// </summary>
    public partial class sysRubbishWords_Edit : ManagePage
    {
        private string action = DTEnums.ActionEnum.Edit.ToString();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string fname = Server.MapPath("~/App_Data/sensitive.txt");
                string filetxt = System.IO.File.ReadAllText(fname);
                try
                {
                    txtTel.Text = filetxt;
                }
                catch { }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string fname = Server.MapPath("~/App_Data/sensitive.txt");
            // WriteAllText replaces the file's whole contents, so whatever is in the box becomes
            // the complete list.
            System.IO.File.WriteAllText(fname, this.txtTel.Text);

            JscriptMsg("修改成功！", "sysRubbishWords_Edit.aspx");
            this.AddAdminLog("Edit", "修改系统设置");
        }
    }
}
