/*
 * Holds the message for an integer range whose start value is greater than its end value.
 */
namespace Util.Constants
{
    public class IntRangeConstant
    {
        public const string START_UPPER_END_INT = "Valor incial maior que o valor final.";
    }
}
