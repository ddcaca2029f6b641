using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace MibeVio
{
    /// <summary>
    /// Used in XAML as {local:GridCellEditableConverter} on a grid column's AllowEditing: the cell can
    /// be edited unless its value equals the converter parameter (RecebiveisUISearchConfig passes the
    /// field that has no size).
    /// </summary>
    public class GridCellEditableConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter == null || !Equals(value?.ToString(), parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
