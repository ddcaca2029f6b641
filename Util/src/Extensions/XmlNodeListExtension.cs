using System;
using System.Globalization;
using System.Xml;

namespace Util.Extensions
{
    /// <summary>
    /// Reads the text of the first node of a tag search (GetElementsByTagName) as a value; a tag
    /// that is absent or empty gives the type's empty value (empty string, 0, the default date).
    /// </summary>
    public static class XmlNodeListExtension
    {
        public static string toString(this XmlNodeList nodes)
        {
            return nodes != null && nodes.Count > 0 ? nodes[0].InnerText : string.Empty;
        }

        public static int toInt(this XmlNodeList nodes)
        {
            return int.TryParse(nodes.toString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int valor) ? valor : 0;
        }

        /// <summary>
        /// XML numbers use a point for the decimals ("10.50").
        /// </summary>
        public static decimal toDecimal(this XmlNodeList nodes)
        {
            return decimal.TryParse(nodes.toString(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal valor) ? valor : 0m;
        }

        /// <summary>
        /// Dates in the NF-e form ("2024-05-02T10:15:00-03:00") are read as the local time they name,
        /// the offset left out.
        /// </summary>
        public static DateTime toDateTime(this XmlNodeList nodes)
        {
            string texto = nodes.toString();
            if (DateTimeOffset.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset data))
                return data.DateTime;
            return Tool.getDefaultDateTime();
        }
    }
}
