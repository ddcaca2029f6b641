// Stands in for the missing Resource1.resx of BLL: the ticket logo and the preview window icon, as blank placeholders.
using System.Drawing;

namespace BLL.Properties
{
    internal static class Resource1
    {
        internal static Bitmap logo_vr => new Bitmap(1, 1);

        internal static Icon MibeVio => SystemIcons.Application;
    }
}
