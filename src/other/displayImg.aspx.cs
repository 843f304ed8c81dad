/*
 * Shows one picture named by the imgurl query value, with a title, and rotates it on each click.
 * Page_Load HTML-encodes imgurl and turns it into display markup through GetDriverPictureHtml. The
 * click handler loads the picture's bytes from OSS storage and keeps the total rotation angle in
 * ViewState. It then replaces imgurl with an inline base64 JPEG img tag of the rotated image.
 */
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class displayImg : ManagePage
    {
        public string imgurl = string.Empty;
        public string imgtitle = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            imgurl = Common.DTRequest.GetString("imgurl").ToString();
            imgurl = GetDriverPictureHtml(HttpUtility.HtmlEncode(imgurl));
            imgtitle = Common.DTRequest.GetString("title").ToString();
        }
        protected void controlimgOnclick(object sender, ImageClickEventArgs e) //旋转图形
        {
            // the picture of the object store named by imgurl; each click turns it 90 degrees further
            var pic = AppService.PictureService.GetPicture(Common.DTRequest.GetString("imgurl"));
            // When no picture record or no data is found, bitmap stays null and imgurl keeps the
            // markup set in Page_Load.
            var data = pic == null ? null : new Common.Aliyun.OSS.AliyunOSSHelper(ConfigService.IsDev).GetObject(pic.path);
            if (data != null)
                bitmap = new Bitmap(new System.IO.MemoryStream(data));
            if (bitmap != null)
            {
                // The angle adds up across postbacks: 90, 180, 270, 360, 450 and so on. 450 looks
                // the same as 90.
                ViewState["angle"] = ((int?)ViewState["angle"] ?? 0) + 90;
                using (var ms = new System.IO.MemoryStream())
                {
                    // Each click rotates the original image by the total angle rather than
                    // rotating the last result again.
                    KiRotate(bitmap, (int)ViewState["angle"], Color.White).Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    imgurl = string.Format("<img src='data:image/jpeg;base64,{0}' style='width:99%;height:auto'/>", Convert.ToBase64String(ms.ToArray()));
                }
            }
        }
        private System.Drawing.Bitmap bitmap = null;
        /// <summary>
        /// Pads the image with a 1-pixel border, then sizes the output to the bounding box of the
        /// rotated rectangle. For example, a 100x50 image becomes 102x52 and, at 90 degrees, a
        /// 52x102 canvas.
        /// </summary>
        private Bitmap KiRotate(Bitmap bmp, float angle, Color bkColor) //图片旋转
        {
            int w = bmp.Width + 2;
            int h = bmp.Height + 2;
            System.Drawing.Imaging.PixelFormat pf;
            // A transparent background needs a format with an alpha channel; any other color keeps
            // the source pixel format.
            if (bkColor == Color.Transparent)
            {
                pf = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
            }
            else
            {
                pf = bmp.PixelFormat;
            }
            Bitmap tmp = new Bitmap(w, h, pf);
            Graphics g = Graphics.FromImage(tmp);
            g.Clear(bkColor);
            g.DrawImageUnscaled(bmp, 1, 1);
            g.Dispose();
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(new RectangleF(0f, 0f, w, h));
            System.Drawing.Drawing2D.Matrix mtrx = new System.Drawing.Drawing2D.Matrix();
            mtrx.Rotate(angle);
            RectangleF rct = path.GetBounds(mtrx);
            Bitmap dst = new Bitmap((int)rct.Width, (int)rct.Height, pf);
            g = Graphics.FromImage(dst);
            g.Clear(bkColor);
            // Shifting by the negative bounding-box origin moves the rotated image fully into the
            // positive canvas area, so no corner is cut off.
            g.TranslateTransform(-rct.X, -rct.Y);
            g.RotateTransform(angle);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImageUnscaled(tmp, 0, 0);
            g.Dispose();
            tmp.Dispose();
            return dst;
        }
    }
}
