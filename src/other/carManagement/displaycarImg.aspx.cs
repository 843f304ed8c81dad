/*
 * Shows a single car picture with a title taken from the query string, and holds a helper that
 * rotates a bitmap onto a larger canvas. Page_Load resolves the imgurl value to an img tag through
 * GetDriverPictureHtml and HTML-encodes the title, and the image-click handler calls KiRotate only
 * when bitmap is set.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext.CarManageMent;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Base.CarManageMnet;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class displaycarImg : carMainPage
    {
        public string imgurl = string.Empty;
        public string imgtitle = string.Empty;

        System.Drawing.Bitmap bitmap = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            imgurl = RENVENIX.Common.DTRequest.GetString("imgurl").ToString();
            // The HTML-encoded query value is what gets looked up as the picture id, so an id
            // containing a character such as & is searched in its encoded form.
            imgurl = GetDriverPictureHtml(HttpUtility.HtmlEncode(imgurl));
            imgtitle = HttpUtility.HtmlEncode(RENVENIX.Common.DTRequest.GetString("title").ToString());
        }

        protected void controlimgOnclick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (bitmap != null)
            {
                KiRotate(bitmap, 90, Color.White);
            }
        }

        /// <summary>
        /// 旋转图
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="angle"></param>
        /// <param name="bkColor"></param>
        /// <returns></returns>
        private Bitmap KiRotate(Bitmap bmp, float angle, Color bkColor)
        {
            // A 1-pixel border is added on each side first; for example, a 100×50 image becomes a
            // 102×52 canvas filled with bkColor.
            int w = bmp.Width + 2;
            int h = bmp.Height + 2;
            System.Drawing.Imaging.PixelFormat pf;
            // Transparent needs an alpha channel, so 32bpp ARGB is forced only in that case;
            // otherwise the source pixel format is kept.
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

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(0f, 0f, w, h));
            Matrix mtrx = new Matrix();
            mtrx.Rotate(angle);
            // The bounds of the padded rectangle under the rotation give the output size, so for
            // 90 degrees the 102×52 canvas needs about 52×102, and the (int) casts below drop any
            // fraction.
            RectangleF rct = path.GetBounds(mtrx);

            Bitmap dst = new Bitmap((int)rct.Width, (int)rct.Height, pf);
            g = Graphics.FromImage(dst);
            g.Clear(bkColor);
            // Shifting by the negative bounds origin moves the rotated corners back into the
            // positive area, so no part of the image is cut off.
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
