// Stand-in for the 64-bit Argox label printer DLL (not served by any registry): the calls of ArgoxPrinter, with no printer attached.
namespace ArgoxLabelx64
{
    public class Argox64 : ArgoxLabel.ArgoxPrinter
    {
    }
}
