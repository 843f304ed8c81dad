/*
 * Shows one comment for an admin to handle. Page_Load loads it by the id query value, fills the
 * reason, content and star fields, and builds CommentPic as HTML img tags for the page to render.
 * Submitting sends the edited fields with the current admin name and time to
 * CommentService.UpdateCommentStatus, then returns to the list.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace RENVENIX.Web.admin.other
{
    public partial class comment_edit : ManagePage
    {
        public Comment model = new Comment();

        public string id = string.Empty;
        public string dealTime = string.Empty;
        public string CommentPic = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every load, postbacks included, so the submit knows which comment to update.
            id = DTRequest.GetString("id");
            if (!IsPostBack)
            {
                model = new CommentService().GetModel(StringExt.ToGuid(id));
                if (model == null)
                {
                    throw new ObreliaExecptionExt("查看的内容不存在");
                }
                // A null deal time shows as an empty string.
                if (model.dealTime == null)
                {
                    dealTime = "";
                }
                else
                {
                    dealTime = model.dealTime.ToString();
                }
                txtReason.InnerText = model.reason;
                txtContent.InnerText = model.content;
                txtstar.Text = model.star.ToString();

                // Pictures are rendered only when pics is non-empty and contains a hyphen; the
                // list is split on commas and empty entries are skipped.
                if (!string.IsNullOrEmpty(model.pics) && model.pics.Contains('-'))
                {
                    string[] pic = model.pics.Split(',');
                    foreach (string str in pic)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            // Entries starting with "http" are used as URLs directly; others are
                            // looked up through PictureService, and those not found are dropped.
                            if (str.StartsWith("http"))
                            {
                                CommentPic += "<img src='" + HttpUtility.HtmlEncode(str) + "' style='border-radius: 50px; width: 300px; '/>";
                            }
                            else
                            {
                                var model1 = new PictureService().GetPicture(str);
                                if (model1 != null)
                                {
                                    // The built URL is HTML-encoded before going into the img
                                    // attribute.
                                    CommentPic += "<img src='" + HttpUtility.HtmlEncode("https://files.example/" + model1.path) +
                                                 "' style='border-radius: 50px; width: 300px; '/>";
                                }

                            }
                        }
                    }
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The status argument is always 0 here, and the star rating is passed as the raw
            // text-box text.
            new CommentService().UpdateCommentStatus(GetAdminInfo().user_name, DateTime.Now, 0, txtReason.InnerText.Trim(), StringExt.ToGuid(id), txtContent.InnerText.Trim(), txtstar.Text);
            JscriptMsg("操作成功！", "comment_list.aspx");
        }
    }
}
