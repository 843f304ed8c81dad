/*
 * Edits one application update setting and uploads files to an FTP server. On the first GET,
 * Page_Load loads the record named by the id query value, or a blank one, and Show copies it into
 * the form. On submit, btnSubmit_Click loads the record again by the same id, copies the form back
 * into it and saves it. btnUpload_Click does not touch the record: it sends the chosen file to a
 * dated FTP folder and may append a line about it to a local log file.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data;
using System.Text;

using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;

using RENVENIX.Common;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Repository;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Content.Service.Base.CarManageMent;
using RENVENIX.Content.Model.MBDataLiving.Forms;
using RENVENIX.Content.Service.Base.MBDataLiving;

namespace RENVENIX.Web.admin.other.appUpdate
{
    public partial class applicationupdatesetting_edit : ManagePage
    {
        public string id = string.Empty;
        public string action = string.Empty;
        /// <summary>
        /// Holds the loaded record only during the first GET; it is not kept across postbacks, so
        /// the submit handler fetches its own copy.
        /// </summary>
        private RENVENIX.Content.Model.ApplicationUpdateSetting model;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            if (!IsPostBack)
            {
                model = new RENVENIX.Content.Service.ApplicationUpdateSettingService().GetModel(StringExt.ToGuid(id));
                // When no record matches the id, a new empty model is shown so every form field
                // starts blank or at its default.
                if (model == null)
                {
                    model = new RENVENIX.Content.Model.ApplicationUpdateSetting();
                }

                Show();



            }
        }


        public void Show()
        {
            if (model == null) return;
            txtTitle.Text = model.title;
            txtSubTitle.Text = model.subtitle;
            txtDescribe.InnerText = model.appDesc;
            txtApplyNote.Text = model.applyNote;
            txtTarget.Text = model.apUpdateTargetPlatform;
            // The radio list uses "1" for a forced update and "0" otherwise; the submit handler
            // maps them back the same way.
            rblIsForce.SelectedValue = model.isForceUpdate ? "1" : "0";
            txtAppCode.Text = model.apUpdateCode;
            // A missing pre-update time shows as an empty box, which the submit handler turns back
            // into null.
            txtPreUpdateTime.Text = !model.apPreUpdateTime.HasValue ? "" : model.apPreUpdateTime.ToString();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            string id = DTRequest.GetString("id");


            var m = new RENVENIX.Content.Service.ApplicationUpdateSettingService().GetModel(StringExt.ToGuid(id));
            // No matching record means a new one, and only then is createTime set; an existing
            // record keeps its createTime and gets a fresh updateTime.
            if (m == null)
            {
                // 增加
                m = new RENVENIX.Content.Model.ApplicationUpdateSetting();
                m.createTime = DateTime.Now;
                m.updateTime = null;
                m.apUpdateTime = null;
            }
            else
            {
                m.updateTime = DateTime.Now;
            }

            m.title = txtTitle.Text;
            m.subtitle = txtSubTitle.Text;
            m.apUpdateTargetPlatform = txtTarget.Text;
            m.appDesc = txtDescribe.InnerText;
            m.applyNote = txtApplyNote.Text;
            m.isForceUpdate = rblIsForce.SelectedValue == "1" ? true : false;
            // Every save resets status to 0, whatever it was before.
            m.status = 0;
            m.apUpdateCode = txtAppCode.Text;
            // An empty field saves no pre-update time. Convert.ToDateTime throws a FormatException
            // on text that is unparsable.
            m.apPreUpdateTime = string.IsNullOrWhiteSpace(txtPreUpdateTime.Text) ? (DateTime?)null : Convert.ToDateTime(txtPreUpdateTime.Text);
            // The same Save call is used for both a new record and a loaded one.
            new RENVENIX.Content.Service.ApplicationUpdateSettingService().Save(m);
            JscriptMsg("保存成功!", "applicationupdatesetting_list.aspx");

        }

        /// <summary>
        /// Name of the log file, resolved by Server.MapPath relative to the current request path;
        /// an upload is only recorded when this file already exists.
        /// </summary>
        private string strfile = "接口文档.doc";
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            String msg = String.Empty;

            if (FileUpload.HasFile)
            {
                int fileLen = FileUpload.PostedFile.ContentLength;
                String strFileName = Path.GetFileName(FileUpload.PostedFile.FileName);
                String fileExt = Path.GetExtension(FileUpload.PostedFile.FileName).ToLower();
                var docpath = HttpContext.Current.Server.MapPath(strfile);
                // 536870912 bytes is 512 × 1024 × 1024; a file of exactly that size is rejected as
                // well.
                if (fileLen >= 536870912)
                {
                    JscriptMsg("文件最大不能超过500M！");
                }
                else
                {
                    // The lowercased extension, such as ".pdf", is looked up in this string of
                    // allowed extensions.
                    String fileType = ".doc.docx.xls.xlsx.pdf.txt.jpg.jpeg.apk.zip.rar";
                    if (!fileType.Contains(fileExt))
                    {
                        JscriptMsg("不支持的文件格式！");
                    }
                    else
                    {
                        //文件夹名字
                        var year = "/" + DateTime.Now.ToString("yyyyMMdd");
                        //存储文件

                        try
                        {
                            // Any error while creating the dated folder is ignored, so the upload
                            // is still attempted even if the folder could not be made.
                            FtpUploadHelper.CreateDirectory(year);
                        }
                        catch { }

                        Stream fileUploadStream = null;

                        try
                        {
                            fileUploadStream = FileUpload.PostedFile.InputStream;
                            var b = FtpUploadHelper.Upload(year, strFileName, fileLen, fileUploadStream, ref msg);
                            if (b)
                            {

                                // Each successful upload adds one line of the form folder|file
                                // name|yyyy-MM-dd HH:mm:ss; to the log, opened in append mode so
                                // earlier lines are kept.
                                if (File.Exists(docpath))
                                {
                                    FileStream file2 = new FileStream(docpath, FileMode.Append, FileAccess.Write);
                                    StreamWriter sw = new StreamWriter(file2);

                                    sw.WriteLine(year + "|" + strFileName + "|" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ";");//开始写入值
                                    sw.Close();
                                }
                                JscriptMsg("上传成功！");

                            }
                            else
                            {
                                JscriptMsg("上传失败！" + msg);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during the upload or the logging is reported to the
                            // user with its full text.
                            JscriptMsg("上传失败！" + ex.ToString());
                        }
                        finally
                        {
                            // The posted stream is closed on every path, whether the upload
                            // succeeded or failed.
                            if (fileUploadStream != null) fileUploadStream.Close();
                        }
                    }
                }
            }
            else
            {
                JscriptMsg("请至少选择一个文件！");
            }
        }
    }

}
