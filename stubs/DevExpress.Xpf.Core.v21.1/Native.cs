// Stand-in for DevExpress WPF v21.1 helpers (DevExpress is not served by any registry): visual tree look-ups and the
// SVG image source (SVG is not drawn: the image is blank).
using System;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>The first element under root (root included) that the predicate accepts, searching the visual tree.</summary>
        public static FrameworkElement FindElement(FrameworkElement root, Predicate<FrameworkElement> predicate)
        {
            if (root == null) return null;
            if (predicate(root)) return root;
            int n = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < n; i++)
            {
                FrameworkElement found = FindElement(VisualTreeHelper.GetChild(root, i) as FrameworkElement, predicate);
                if (found != null) return found;
            }
            return null;
        }

        public static FrameworkElement FindElementByName(FrameworkElement root, string name) => FindElement(root, e => e.Name == name);
    }

    public static class WpfSvgRenderer
    {
        public static ImageSource CreateImageSource(Uri uri) => new DrawingImage();
        // The form with the size, palette, state and scale options (all left to their defaults by the callers that pass null).
        public static ImageSource CreateImageSource(Uri uri, Size? size, object palette, object state, double? scale, object options, bool usePalette) => CreateImageSource(uri);
    }
}
