/*
 * Converts byte arrays into decompressed text, a System.Drawing image or a WPF BitmapImage, and
 * tests arrays for emptiness. Both image converters treat null and zero-length input as "no image"
 * and return null, matching isEmpty.
 */
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Media.Imaging;

namespace Util.Extensions
{
    public static class ByteArrayExtension
    {
        public static string toString(this byte[] conteudo)
        {
            // Expects gzip-compressed text; StreamReader decodes it as UTF-8 unless a byte-order
            // mark says otherwise.
            using (var gzipStream = new GZipStream(new MemoryStream(conteudo), CompressionMode.Decompress))
            {
                using (var reader = new StreamReader(gzipStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static Image toImage(this byte[] byteArrayIn)
        {
            if (byteArrayIn == null || byteArrayIn.Length.isZero())
                return null;

            // The stream is left open because GDI+ needs an Image's source stream for the image's
            // whole lifetime.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image returnImage = Image.FromStream(ms);

            return returnImage;
        }

        public static BitmapImage toBitmapImage(this byte[] array)
        {
            if (array == null || array.Length.isZero())
                return null;

            using (var ms = new MemoryStream(array))
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads all pixels during EndInit, so the using block may close the stream
                // before the image is used.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                return image;
            }
        }

        public static bool isEmpty(this byte[] value)
        {
            // A null array counts as empty.
            return value != null ? value.Length.isZero() : true;
        }

        public static bool isNotEmpty(this byte[] value)
        {
            return !value.isEmpty();
        }

    }
}
