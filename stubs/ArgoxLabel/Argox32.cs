// Stand-in for the 32-bit Argox label printer DLL (not served by any registry): the calls of ArgoxPrinter, with no printer attached.
namespace ArgoxLabel32x
{
    public class Argox32 : ArgoxLabel.ArgoxPrinter
    {
    }
}
