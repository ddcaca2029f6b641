/*
 * String, editor, exception and enum helpers. Most of them turn missing or bad input into an empty
 * string, 0 or the default date instead of throwing.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace ProgramaBackup.Util
{
    public static class Extension
    {

        /// <summary>
        /// IgnoreNonSpace drops diacritics, so "Configuração" compares equal to "CONFIGURACAO" in
        /// the current culture.
        /// </summary>
        public static bool equalsIgnoreCaseAccentsForBackup(this string valor, String compare)
        {
            return string.Compare(valor, compare, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) == 0;
        }

        public static bool isNotEmptyForBackup(this string valor)
        {
            return !String.IsNullOrEmpty(valor);
        }

        public static bool isEmptyForBackup(this string valor)
        {
            return !isNotEmptyForBackup(valor);
        }

        /// <summary>
        /// A null editor, empty text or unparseable text all give the 1900-01-01 default; parsing
        /// uses the current culture.
        /// </summary>
        public static DateTime getDateTimeValueForBackup(this TextEdit txt)
        {

            if (txt != null)
                if (String.IsNullOrEmpty(txt.DisplayText))
                    return ToolProgramaBackup.getDefaultDateTimeForBackup();
                else
                {
                    DateTime valueReturn;
                    if (DateTime.TryParse(txt.DisplayText, out valueReturn))
                        return valueReturn;
                    else
                        return ToolProgramaBackup.getDefaultDateTimeForBackup();
                }

            return ToolProgramaBackup.getDefaultDateTimeForBackup();
        }

        /// <summary>
        /// For entity validation errors, the messages are appended joined by ';'. Any other
        /// exception recurses to the innermost InnerException and returns its message. The type
        /// test is exact, so subclasses take the inner-exception path.
        /// </summary>
        public static String getExceptionMessageForBackup(this Exception ex)
        {

            if (ex.GetType() == typeof(System.Data.Entity.Validation.DbEntityValidationException))
            {

                IEnumerable<String> loooper = ((System.Data.Entity.Validation.DbEntityValidationException)ex).EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                String msg = String.Join(";", loooper);

                return ex.Message + " Entity validation exceptions: " + msg;

            }
            else if (ex.InnerException == null)
                return ex.Message;
            else
                return ex.InnerException.getExceptionMessageForBackup();


        }

        /// <summary>
        /// Reads the constant behind the enum member by reflection. A combined flags value, whose
        /// ToString is a comma list, has no such field and throws, as does an enum whose underlying
        /// type is not int.
        /// </summary>
        public static int toIntForBackup(this Enum val)
        {
            return (int)val.GetType().GetField(val.ToString()).GetRawConstantValue();
        }

        public static int toIntForBackup(this String valor)
        {
            Int32 valor2;

            // Null or unparseable text gives 0.
            return Int32.TryParse(valor, out valor2) ? valor2 : 0;

        }

        public static String getValueFromIndex(this String[] arrayList, Int32 index)
        {
            // An index at or past the end gives an empty string; a negative index still throws.
            return (index < arrayList.Length) ? arrayList[index] : String.Empty;


        }
    }
}
