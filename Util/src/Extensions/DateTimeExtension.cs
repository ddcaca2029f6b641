/*
 * Extension methods that work out calendar boundaries (week, month, year, day), format dates for
 * display, SQL and several fiscal text layouts, and do small date arithmetic. The "default date"
 * checks all compare against Tool.getDefaultDateTime, so the empty-string formatters,
 * toDateTimeOrNull and toDateDefault_Hours share that one sentinel. Boundary methods drop the time
 * of day, except where they build 23:59:59 explicitly.
 */
using System;
using System.Collections.Generic;
using Util.Collections;

namespace Util.Extensions
{
    public static class DateTimeExtension
    {
        public static DateTime startOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // DayOfWeek runs from Sunday = 0, so a Wednesday (3) with a Monday (1) start gives 2
            // and steps back two days; a Sunday with a Monday start gives -1, which becomes 6.
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }
            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime endOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // Uses the given week start; result is the last day of that week at 23:59:59.
            DateTime val = dt.startOfWeek(startOfWeek).AddDays(7);
            return val.AddSeconds(-1);
        }

        public static DateTime startOfYear(this DateTime dt)
        {
            return new DateTime(dt.Year, 1, 1);
        }

        public static DateTime endOfYear(this DateTime dt)
        {
            return new DateTime(dt.Year, 12, 31, 23, 59, 59);
        }

        public static DateTime startOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        public static DateTime endOfMonth(this DateTime dt)
        {
            // The result is the month's last day at midnight, not at 23:59:59; for example, a date
            // in February of a leap year gives the 29th at 00:00.
            DateTime val = dt.startOfMonth().AddMonths(1);
            return val.AddDays(-1);
        }

        public static string toStringOrEmpty(this DateTime val)
        {
            // ToShortDateString follows the current culture, unlike the fixed dd/MM/yyyy formats
            // below.
            return val.isDefaultDate() ? string.Empty : val.ToShortDateString();
        }

        public static string toStringDateTimeOrEmpty(this DateTime val)
        {
            return val.isDefaultDate() ? string.Empty : val.ToString("dd/MM/yyyy HH:mm:ss");
        }

        public static string toStringDateOrEmpty(this DateTime val)
        {
            return val.isDefaultDate() ? string.Empty : val.ToString("dd/MM/yyyy");
        }

        public static DateTime? toDateTimeOrNull(this DateTime val)
        {
            return val.isDefaultDate() ? (DateTime?)null : val;
        }

        /// <summary>
        /// Keeps only hour, minute and second on the shared default date, dropping milliseconds, so
        /// times can be compared without regard to the day.
        /// </summary>
        public static DateTime toDateDefault_Hours(this DateTime val)
        {
            var val2 = Tool.getDefaultDateTime();
            val2 = val2.AddHours(val.Hour);
            val2 = val2.AddMinutes(val.Minute);
            return val2.AddSeconds(val.Second);
        }

        public static string toStringSQL(this DateTime val)
        {
            // Builds SQL Server text: style 120 parses the yyyy-MM-dd HH:mm:ss literal regardless
            // of the server's language settings.
            return "Convert(DateTime, '" + val.ToString("yyyy-MM-dd HH:mm:ss") + "', 120)";
        }

        public static DateTime endOfDay(this DateTime txtDate)
        {
            // Returns 23:59:59 of the same day; any time within the last second falls after it.
            DateTime date = txtDate.Date;
            date = date.AddDays(1);
            return date.AddSeconds(-1);
        }

        public static bool isNotDefaultDate(this DateTime value)
        {
            return !value.isDefaultDate();
        }

        public static bool isDefaultDate(this DateTime value)
        {
            return value.Equals(Tool.getDefaultDateTime());
        }

        public static bool isDefaultDateCompile(this DateTime value)
        {
            // Also treats DateTime.MinValue, the value of an unassigned DateTime, as unset.
            return value.isDefaultDate() || value.Equals(new DateTime());
        }

        public static bool isNotDefaultDateCompile(this DateTime value)
        {
            return !value.isDefaultDateCompile();
        }

        /// <summary>
        /// The offset is checked against DateTime.Now, not the given date; the default -3 becomes
        /// -2 during daylight saving, and ToString("00") renders it as "-03" or "-02".
        /// </summary>
        public static string toNFeDateTime(this DateTime data, int fusoHorario = -3)
        {
            // Obtendo fuso horário da data-hora
            if (DateTime.Now.IsDaylightSavingTime())
                fusoHorario++;

            // Exemplo: 2019-02-22T15:57:05-03:00
            return data.ToString("yyyy-MM-ddTHH:mm:ss") + fusoHorario.ToString("00") + ":00";
        }

        public static string toNFSeDateTime(this DateTime data)
        {
            // Exemplo: 2019-02-22T15:57:05
            return data.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        public static string toCFeDateTime(this DateTime data)
        {
            // Exemplo: 20190222145705
            return data.ToString("yyyyMMddHHmmss");
        }

        public static DateTime toDateTimeSouthAmerica(this DateTime value)
        {
            // Uses a Windows time zone ID; FindSystemTimeZoneById throws TimeZoneNotFoundException
            // when the system lacks it. The date's Kind decides which zone it is converted from.
            return System.TimeZoneInfo.ConvertTime(value, System.TimeZoneInfo.FindSystemTimeZoneById("E. South America Standard Time"));
        }
        public static string toScanntechFormat(this DateTime value)
        {
            // Formatar padrão yyyy-MM-ddTHH:mm:ss.000zzz tiraando os : apenas do final
            string val = value.ToString("yyyy-MM-ddTHH:mm:ss.000zzz");
            // Only the last colon, the one inside the zzz offset, is removed, so
            // "...:05.000-03:00" becomes "...:05.000-0300".
            return val.Remove(val.LastIndexOf(':'), 1);
        }

        public static int calcWorkDay(this DateTime dataIn, DateTime dataFn)
        {
            // Counts weekdays inclusive of both ends; from a Monday to the Friday of the same
            // week: 4 days × 5 = 20, minus (1 − 5) × 2 = 28, ÷ 7 = 4, plus 1 = 5.
            double businessDays = 1 + ((dataFn - dataIn).TotalDays * 5 - ((int)dataIn.DayOfWeek - (int)dataFn.DayOfWeek) * 2) / 7;

            if (dataFn.DayOfWeek == DayOfWeek.Saturday) businessDays--;
            if (dataIn.DayOfWeek == DayOfWeek.Sunday) businessDays--;
            return Convert.ToInt32(businessDays);
        }

        public static DateTime startLastMonth(this DateTime date)
        {
            // Calls AddMonths(-1) for both parts, so January rolls back to December of the
            // previous year.
            return new DateTime(date.AddMonths(-1).Year, date.AddMonths(-1).Month, 1);
        }

        public static string toStringFormat(this DateTime value)
        {
            return value.ToString("dd/MM/yyyy");
        }

        public static int generateRandomNumber(this DateTime date, int substring = 3)
        {
            // The remainder mod 7 is below 7, so the text can be shorter than the requested length;
            // then the whole text is used.
            string val = (date.Subtract(new DateTime(1970, 1, 1)).TotalSeconds % 7).ToString();
            return val.Substring(Math.Max(0, val.Length - substring)).toInt();
        }

        /// <summary>
        /// Day of month is ignored; a March date minus a November date of the previous year gives
        /// 12 + 3 − 11 = 4.
        /// </summary>
        public static int totalMonths(this DateTime majorDate, DateTime minorDate)
        {
            // somar ano da data maior com data menor resultando em meses
            int monthsMajorDate = (majorDate.Year - minorDate.Year) * 12;
            // subtrair mes maior com o mes de menor
            return monthsMajorDate + majorDate.Month - minorDate.Month;
        }

        public static bool isInRange(this DateTime dateTime, DateRange range)
        {
            // Both bounds are exclusive: a date equal to StartDate or EndDate is outside the
            // range.
            return dateTime > range.StartDate && dateTime < range.EndDate;
        }
    }
}
