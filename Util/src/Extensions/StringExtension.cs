using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Util.Extensions
{
    public static class StringExtension
    {
        /// <summary>The file at this path read into memory (Tool.genMemoryStream), the file deleted afterwards unless told otherwise.</summary>
        public static System.IO.MemoryStream genMemoryStream(this string filepath, bool deletarArquivo = true) => Tool.genMemoryStream(filepath, deletarArquivo);

        public static bool isNotNull(this string value)
        {
            return value != null;
        }

        /// <summary>
        /// Null gives an empty string; any other text is returned as it is.
        /// </summary>
        public static string emptyForNull(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// The text with every occurrence of each of the given strings taken out.
        /// </summary>
        public static string removeChars(this string value, System.Collections.Generic.IEnumerable<string> chars)
        {
            foreach (string c in chars)
                value = value.Replace(c, string.Empty);
            return value;
        }

        /// <summary>
        /// Decimal point to comma, as Brazilian number text writes it.
        /// </summary>
        public static string replacePontoPorVirgula(this string value)
        {
            return value.Replace(".", ",");
        }

        public static bool isEmpty(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool isNotEmpty(this string value)
        {
            return !value.isEmpty();
        }

        /// <summary>True when the text parses as a decimal in the current culture.</summary>
        public static bool IsDecimalValid(this string value) => decimal.TryParse(value, out _);

        public static string insertNewLine(this string value, string line)
        {
            return value + Environment.NewLine + line;
        }

        /// <summary>
        /// Text that is not a whole number gives 0.
        /// </summary>
        public static int toInt(this string value)
        {
            int.TryParse(value, out int result);
            return result;
        }

        /// <summary>
        /// Read with the machine's culture; text that is not a number gives 0.
        /// </summary>
        public static decimal toDecimal(this string value)
        {
            decimal.TryParse(value, out decimal result);
            return result;
        }

        public static string removeAccents(this string value)
        {
            if (value == null)
                return null;

            string normalized = value.Normalize(NormalizationForm.FormD);
            return new string(normalized.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize(NormalizationForm.FormC);
        }

        public static bool equalsIgnoreCaseAccents(this string value, string compare)
        {
            return string.Equals(value.removeAccents(), compare.removeAccents(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Cuts the text to at most maxLenght characters.
        /// </summary>
        public static string formatMaxLenght(this string value, int maxLenght)
        {
            return value.Length > maxLenght ? value.Substring(0, maxLenght) : value;
        }

        /// <summary>
        /// At most maxLenght characters from position start; empty when start is past the end.
        /// </summary>
        public static string formatMaxLenght(this string value, int start, int maxLenght)
        {
            return start >= value.Length ? string.Empty : value.Substring(start).formatMaxLenght(maxLenght);
        }

        /// <summary>
        /// Fixed-width field of a text file: padded with padChar to length, on the left unless
        /// padRight (text columns), and cut to length unless truncate is false. Null gives padding only.
        /// </summary>
        public static string formatString(this string value, int length, char padChar, bool padRight = false, bool truncate = true)
        {
            value = value ?? string.Empty;
            if (truncate && value.Length > length)
                value = value.Substring(0, length);
            return padRight ? value.PadRight(length, padChar) : value.PadLeft(length, padChar);
        }

        /// <summary>
        /// The last length characters, or the whole text when it is shorter.
        /// </summary>
        public static string right(this string value, int length)
        {
            return value.Length > length ? value.Substring(value.Length - length) : value;
        }

        public static string filterNumbers(this string value)
        {
            return new string((value ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        public static string removeCaracteresExcetoOnlyNumero(this string value) => value.filterNumbers();

        /// <summary>
        /// Letters and digits only: masks such as "123.456.789-00" lose their punctuation.
        /// </summary>
        public static string clearCaracteresEspeciais(this string value)
        {
            return new string((value ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
        }

        public static string filterChar(this string value) => value.clearCaracteresEspeciais();

        /// <summary>
        /// Without accents, keeping letters, digits and spaces.
        /// </summary>
        public static string removeCaracteresEspeciais(this string value)
        {
            return new string((value ?? string.Empty).removeAccents().Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
        }

        /// <summary>
        /// As removeCaracteresEspeciais, keeping the points.
        /// </summary>
        public static string removeCaracteresEspeciaisExcetoPonto(this string value)
        {
            return new string((value ?? string.Empty).removeAccents().Where(c => char.IsLetterOrDigit(c) || c == ' ' || c == '.').ToArray());
        }

        /// <summary>
        /// A SPED field holds no field separator (|) and no line break or other control character.
        /// </summary>
        public static string removeCaracteresEspeciaisSPED(this string value)
        {
            return new string((value ?? string.Empty).Where(c => c != '|' && !char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// NF-e text: without accents, XML-reserved characters and control characters, spaces
        /// collapsed and trimmed.
        /// </summary>
        public static string toNFeRemoveEspeciais(this string value)
        {
            string text = new string((value ?? string.Empty).removeAccents().Select(c => char.IsControl(c) ? ' ' : c).Where(c => "<>&\"'".IndexOf(c) < 0).ToArray());
            return string.Join(" ", text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Line breaks become single spaces.
        /// </summary>
        public static string removeQuebraLinhas(this string value)
        {
            return (value ?? string.Empty).Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
        }

        /// <summary>
        /// Read with the machine's culture; text that is not a date gives the default date.
        /// </summary>
        public static DateTime toDateTime(this string value)
        {
            DateTime.TryParse(value, out DateTime result);
            return result;
        }

        /// <summary>
        /// Text that is not a whole number gives 0.
        /// </summary>
        public static long toLong(this string value)
        {
            long.TryParse(value, out long result);
            return result;
        }

        /// <summary>
        /// The text cut into pieces of size characters, the last one shorter when needed.
        /// </summary>
        public static System.Collections.Generic.List<string> splitString(this string value, int size)
        {
            var pieces = new string[(value.Length + size - 1) / size];
            for (int i = 0; i < pieces.Length; i++)
                pieces[i] = value.Substring(i * size, Math.Min(size, value.Length - i * size));
            return pieces.ToList();
        }

        /// <summary>
        /// True unless the whole text is a number such as "12", "-3" or "1,5".
        /// </summary>
        public static bool isNotMatchNumber(this string value)
        {
            return !System.Text.RegularExpressions.Regex.IsMatch((value ?? string.Empty).Trim(), @"^[+-]?\d+([.,]\d+)?$");
        }

        /// <summary>
        /// Read with a point as decimal separator, as JSON and US text write it; text that is not a
        /// number gives 0.
        /// </summary>
        public static decimal toDecimalUs(this string value)
        {
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result);
            return result;
        }

        /// <summary>
        /// Leading c characters taken out while the text is longer than length: "000123" with
        /// ('0', 4) gives "0123".
        /// </summary>
        public static string trimStartUntil(this string value, char c, int length)
        {
            while (value != null && value.Length > length && value[0] == c)
                value = value.Substring(1);
            return value;
        }

        /// <summary>
        /// The digits masked as a CNPJ, "11.222.333/0001-81"; digits of another length are returned bare.
        /// </summary>
        public static string cnpjFormatted(this string value)
        {
            string doc = value.filterNumbers();
            return doc.Length == Cnpj.LENGHT_CNPJ ? doc.Substring(0, 2) + "." + doc.Substring(2, 3) + "." + doc.Substring(5, 3) + "/" + doc.Substring(8, 4) + "-" + doc.Substring(12, 2) : doc;
        }

        /// <summary>
        /// The digits masked as a CPF, "123.456.789-09"; digits of another length are returned bare.
        /// </summary>
        public static string cpfFormatted(this string value)
        {
            string doc = value.filterNumbers();
            return doc.Length == Cpf.LENGHT_CPF ? doc.Substring(0, 3) + "." + doc.Substring(3, 3) + "." + doc.Substring(6, 3) + "-" + doc.Substring(9, 2) : doc;
        }
    }
}
