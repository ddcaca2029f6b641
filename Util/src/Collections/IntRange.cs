/*
 * Holds an integer range. isValid throws IntRangeConstant.START_UPPER_END_INT when StartInt
 * exceeds EndInt, so equal bounds pass, as does a default instance of 0 to 0.
 */
using System;
using Util.Constants;
using Util.Interfaces;

namespace Util.Collections
{
    public class IntRange : IIntRange
    {
        public int StartInt { get; set; }
        public int EndInt { get; set; }

        public IntRange()
        {
        }

        public IntRange(int startInt, int endInt)
        {
            this.StartInt = startInt;
            this.EndInt = endInt;
        }

        public void isValid()
        {
            if (this.StartInt > this.EndInt)
                throw new Exception(IntRangeConstant.START_UPPER_END_INT);
        }
    }
}
