/*
 * Declares settable int start and end bounds; isValid returns nothing.
 */
namespace Util.Interfaces
{
    public interface IIntRange
    {
        int StartInt { get; set; }
        int EndInt { get; set; }
        void isValid();
    }
}
