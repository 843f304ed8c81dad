/*
 * Renders images with GDI+ in three ways. Thumbnail stretches an image to a fixed size and writes
 * it as JPEG straight to the given stream. DrawPayQr frames a payment QR code on white with a
 * caption, and DrawWater copies an uploaded picture and writes semi-transparent text in its lower
 * right corner. The two drawing methods return a new Image, which the caller must dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace RENVENIX.Common
{
    /// <summary>
    /// 图片处理：缩略图、收款码、文字水印
    /// </summary>
    public class ImgThumbnail
    {
        public enum ImgThumbnailType
        {
            /// <summary>按指定宽高缩放（可能变形）</summary>
            HW
        }

        /// <summary>
        /// 缩略图：原图取自 bytes（不为空时）或文件 path，按 quality 压缩为 JPEG 写入 output
        /// </summary>
        public static void Thumbnail(string path, Stream output, int width, int height, int quality, ImgThumbnailType type, byte[] bytes)
        {
            // When bytes is non-null it takes precedence over path. A zero or negative width or
            // height makes the Bitmap constructor throw.
            using (var source = bytes != null ? Image.FromStream(new MemoryStream(bytes)) : Image.FromFile(path))
            using (var thumb = new Bitmap(width, height))
            using (var g = Graphics.FromImage(thumb))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // A new bitmap starts transparent black, which JPEG would save as black, so it is
                // cleared to white first and transparent parts of the source stay white.
                g.Clear(Color.White);
                // The source is stretched over the full rectangle, so its aspect ratio is not
                // kept.
                g.DrawImage(source, new Rectangle(0, 0, width, height));
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                thumb.Save(output, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
            }
        }

        /// <summary>
        /// 收款码：二维码居中放在白底上，下方写“扫码支付”
        /// </summary>
        public Image DrawPayQr(Bitmap qr)
        {
            int margin = qr.Width / 8;
            // A 400-pixel code gives a margin of 50 and a 500 x 550 canvas. The code sits at (50,
            // 50), and the caption is centred in the 100-pixel band from y = 450 in a 25-pixel
            // font.
            var image = new Bitmap(qr.Width + margin * 2, qr.Height + margin * 3);
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(margin / 2, 8), GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                g.DrawImage(qr, margin, margin, qr.Width, qr.Height);
                var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString("扫码支付", font, Brushes.Black, new RectangleF(0, qr.Height + margin, image.Width, margin * 2), format);
            }
            return image;
        }

        /// <summary>
        /// 文字水印：在图片右下角写半透明文字
        /// </summary>
        public Image DrawWater(Stream stream, string text)
        {
            Image source;
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                // The bytes go into a separate MemoryStream, because an Image made by FromStream
                // needs its stream for as long as it lives. Copying into a new Bitmap on the next
                // line is what allows the source to be disposed.
                source = Image.FromStream(new MemoryStream(ms.ToArray()));
            }
            // new Bitmap(source) gives a 32-bit ARGB bitmap, which Graphics.FromImage accepts even
            // when the upload uses an indexed format such as GIF.
            var image = new Bitmap(source);
            source.Dispose();
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(image.Width / 20, 12), GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(Color.FromArgb(128, Color.Gray)))
            {
                // The font size is one twentieth of the width, but at least 12 pixels; an image
                // 800 pixels wide gives 40. The text is placed 10 pixels in from the right and
                // bottom edges, at alpha 128 of 255.
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, brush, image.Width - size.Width - 10, image.Height - size.Height - 10);
            }
            return image;
        }
    }
}
