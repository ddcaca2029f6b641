/*
 * A one-way binding converter that turns a non-empty string into a BitmapImage loaded from a
 * resource of this converter's own assembly; any other value yields null.
 */
using DevExpress.Utils;
using Util.Extensions;
using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace MibeVio
{
    public class ImageConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is string && ((String)value).isNotEmpty()) 
            {              
                // The string is treated as a resource path inside the assembly that contains
                // ImageConverter, not as a file path.
                Uri resourceUri = AssemblyHelper.GetResourceUri(typeof(ImageConverter).Assembly, value.ToString());
                return new BitmapImage(resourceUri);
            }
            return null;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
