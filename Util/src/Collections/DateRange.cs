using System;
using Util.Constants;
using Util.Interfaces;

namespace Util.Collections
{
    /// <summary>
    /// A period between two dates; isValid throws with the DateRangeConstant message of the first
    /// rule that fails.
    /// </summary>
    public class DateRange : IDateRange
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public DateRange()
        {
        }

        public DateRange(DateTime startDate, DateTime endDate)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
        }

        public void isValid()
        {
            if (this.StartDate == default(DateTime))
                throw new Exception(DateRangeConstant.START_DATE_INVALIDA);
            if (this.EndDate == default(DateTime))
                throw new Exception(DateRangeConstant.END_DATE_INVALIDA);
            if (this.StartDate > this.EndDate)
                throw new Exception(DateRangeConstant.START_UPPER_END_DATE);
        }

        /// <summary>
        /// An unset end date passes; a set one must not come before the start.
        /// </summary>
        public void isValidRangeIfEndDateIsvalid()
        {
            if (this.EndDate != default(DateTime) && this.StartDate > this.EndDate)
                throw new Exception(DateRangeConstant.START_UPPER_END_DATE);
        }
    }
}
