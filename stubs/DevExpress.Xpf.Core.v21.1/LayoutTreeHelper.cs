// Stands in for DevExpress WPF v21.1's LayoutTreeHelper (DevExpress is not served by any registry): walks the visual tree.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Mvvm.UI
{
    public static class LayoutTreeHelper
    {
        /// <summary>Every visual descendant of root, depth first (root itself not included).</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
        {
            if (root == null) yield break;
            int n = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < n; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                yield return child;
                foreach (DependencyObject d in GetVisualChildren(child))
                    yield return d;
            }
        }
    }
}
