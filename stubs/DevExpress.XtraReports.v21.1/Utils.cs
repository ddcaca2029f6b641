// Stand-in for DevExpress.Utils v21.1 (DevExpress is not served by any registry): geometry and option types.
using System;

namespace DevExpress.Utils
{
    public static class AssemblyHelper
    {
        /// <summary>The pack URI of a resource (path such as "/Resources/img/x.png") in the given assembly.</summary>
        public static Uri GetResourceUri(System.Reflection.Assembly assembly, string path) =>
            new Uri("pack://application:,,,/" + assembly.GetName().Name + ";component/" + path.TrimStart('/'), UriKind.Absolute);
    }

    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
