/*
 * Converts WPF bitmaps into GDI+ bitmaps and GDI+ images into byte arrays.
 */
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;

namespace Util.Extensions
{
    public static class ImageException
    {
        public static Bitmap toBitmap(this BitmapImage bitmapImage)
        {
            using (var outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapImage));
                // The BitmapImage is encoded as BMP in memory so that System.Drawing can decode
                // it.
                enc.Save(outStream);
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream);

                // Copies into a new Bitmap so the result no longer needs the stream, which the
                // using block disposes.
                return new System.Drawing.Bitmap(bitmap);
            }
        }

        public static byte[] toByteArray(this Image imageIn)
        {
            if (imageIn == null)
                return null;

            using (var ms = new MemoryStream())
            {
                // Always saves as GIF, whatever the source format, so the bytes hold at most 256
                // colors.
                imageIn.Save(ms, ImageFormat.Gif);
                return ms.ToArray();
            }
        }
    }
}
