/*
 * Declares a settable start and end DateTime with a void isValid check.
 */
using System;

namespace Util.Interfaces
{
    public interface IDateRange
    {
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        void isValid();
    }

}
