// Stand-in for DevExpress WPF v21.1 (not served by any registry): registers the stand-in's dependency properties.
using System.Windows;

namespace DevExpress
{
    internal static class Dp
    {
        public static DependencyProperty Reg<TOwner, T>(string name, T defaultValue = default, PropertyChangedCallback changed = null)
        {
            return DependencyProperty.Register(name, typeof(T), typeof(TOwner), new FrameworkPropertyMetadata(defaultValue, changed));
        }

        public static DependencyProperty Attached<TOwner, T>(string name, T defaultValue = default)
        {
            return DependencyProperty.RegisterAttached(name, typeof(T), typeof(TOwner), new FrameworkPropertyMetadata(defaultValue));
        }
    }
}
