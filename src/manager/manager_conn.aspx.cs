/*
 * Code-behind for an admin page that keeps an editable list of entries in a ListBox. Page_Load
 * runs chklog.aspx inside the current request before anything else. The two click handlers add
 * typed text to the list or remove selected entries, and nothing here stores the list.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.manager
{
    public class manager_conn : ManagePage
    {
        protected HtmlForm form1;
        protected SqlDataSource SqlDataSource1;
        protected ListBox iplxb;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected LinkButton LinkButton1;
        protected TextBox iptb;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Server.Execute runs the other page within this request, then control returns here.
            Server.Execute("chklog.aspx");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            iplxb.Items.Add(iptb.Text);
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // Walks from the last index down so that removing an entry does not shift the indexes
            // still to be visited; each selected entry triggers removal of the item whose text
            // matches the list's current SelectedItem.
            for (int i = iplxb.Items.Count - 1; i >= 0; i--)
            {
                if (iplxb.Items[i].Selected == true)
                {
                    iplxb.Items.Remove(iplxb.SelectedItem.Text);
                }
            }
        }
    }
}
