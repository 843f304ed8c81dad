/*
 * Generates a QR code image for the text in query value a and writes it as binary output with open
 * CORS. With compose=1, the code bitmap goes through ImgThumbnail.DrawPayQr before output;
 * otherwise the raw bitmap is sent. Empty or over-long input gets a fixed invalid-request text
 * instead. CombinImage1, CombinImage and KiResizeImage are static helpers that draw on or resize
 * images, and CombinImage overlays a small logo on a code image.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.IO;
using RENVENIX.Common.Web;
using System.Text;
using RENVENIX.Common;

namespace RENVENIX.Web
{
    public partial class qr : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Headers.Set("Access-Control-Allow-Origin", "*");
            Response.ContentType = "text/plain";         
            string strCont = DTRequest.GetString("a");
            string compose = DTRequest.GetString("compose");
            // The 255-character limit applies to the raw, still URL-encoded value; the text is
            // URL-decoded only when it is encoded into the code.
            if (!string.IsNullOrEmpty(strCont)&& strCont.Length<255)
            {
                QRCodeEncoder qrcodeEncoder = new QRCodeEncoder();
                qrcodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                qrcodeEncoder.QRCodeScale = 4;
                qrcodeEncoder.QRCodeVersion = 0;
                // Byte mode with UTF-8 lets non-ASCII text be encoded. Error correction level M
                // lets the code survive roughly 15% damage, and each module is drawn 4 pixels
                // wide.
                qrcodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                if (!string.IsNullOrEmpty(compose) && compose == "1")
                {
                    string data = strCont;
                    Bitmap bitmap = qrcodeEncoder.Encode(Server.UrlDecode(data), Encoding.UTF8);
                    ImgThumbnail thumbnail = new ImgThumbnail();
                    System.Drawing.Image image = thumbnail.DrawPayQr(bitmap);
                    // ClearContent discards any page output already buffered, so the response
                    // holds only the image bytes; no-store keeps the composed image out of caches.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        Response.Cache.SetNoStore();
                        Response.ClearContent();
                        Response.ContentType = "image/png";
                        Response.BinaryWrite(ms.ToArray());
                    }
                    // The composed image is disposed after its bytes have been copied out of the
                    // MemoryStream.
                    image.Dispose();
                }
                else
                {                    
                    string data = strCont;
                    Bitmap bitmap = qrcodeEncoder.Encode(Server.UrlDecode(data), Encoding.UTF8);                    
                    MemoryStream ms = new MemoryStream();
                    using (ms)
                    {
                        bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        Response.ClearContent();
                        Response.ContentType = "image/Gif";
                        Response.BinaryWrite(ms.ToArray());
                    }
                }
                
            }
            else
            {
                // Clear and End send only the fixed invalid-request text and stop page processing.
                Response.Clear();
                Response.Write("无效请求");
                Response.End();
            }
        }
        public static System.Drawing.Image CombinImage1(System.Drawing.Image imgBack, string destImg)
        {
            // Draws onto imgBack in place and returns the same instance, adding a 5-pixel black
            // border.
            Graphics g = Graphics.FromImage(imgBack);
            using (g)
            {
                g.FillRectangle(Brushes.Red, imgBack.Width + 10, imgBack.Height + 10, 150, 150);
                g.DrawRectangle(new Pen(Color.FromArgb(255, 0, 0, 0), 5f), 0, 0, imgBack.Width, imgBack.Height);
                g.DrawImage(imgBack, 0, 0, imgBack.Width, imgBack.Height);
            }
            return imgBack;
        }
        public static System.Drawing.Image CombinImage(System.Drawing.Image imgBack, string destImg)
        {
            //从指定的文件创建新Image
            System.Drawing.Image img = System.Drawing.Image.FromFile(destImg);
            // A logo that is not exactly 65×65 is rescaled and then centred; for a 225-pixel code,
            // 225/2 - 65/2 = 112 - 32 = 80 with integer division. Both offsets use Width, so the
            // logo is centred vertically only on a square code image.
            if (img.Height != 65 || img.Width != 65) //如果验证图片大小不对
            {
                img = KiResizeImage(img, 65, 65, 0);
            }

            //从二维码这个Image新建一个画板
            Graphics g = Graphics.FromImage(imgBack);

            //这里的二维码很小的，怕图片压缩导致不易识别，因此不对其进行压缩，
            g.DrawImage(imgBack, 0, 0, imgBack.Width, imgBack.Height);

            //二维码图片大小为：225*225，像素,大概只能贴入65*65的小图片
            g.DrawImage(img, imgBack.Width / 2 - img.Width / 2, imgBack.Width / 2 - img.Width / 2, img.Width, img.Height);
            System.GC.Collect();
            return imgBack;
        }
        /// <summary>
        /// Stretches the whole source onto a newW×newH bitmap with high-quality bicubic
        /// interpolation, without keeping the aspect ratio; any exception returns null.
        /// </summary>
        public static System.Drawing.Image KiResizeImage(System.Drawing.Image bmp, int newW, int newH, int Mode)
        {
            try
            {
                System.Drawing.Image b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);
                // 插值算法的质量
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                g.Dispose();
                return b;
            }
            catch
            {
                return null;
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
