// Stand-in for DevExpress WPF v21.1 core controls and markup extensions (DevExpress is not served by any registry):
// they derive from the WPF types whose role they play, keep plain state and draw nothing of their own.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Core
{
    public enum BestFitMode { Default, AllRows, VisibleRows }

    public class SimpleButton : Button
    {
    }

    public class TabControlSelectionChangedEventArgs : RoutedEventArgs
    {
        public TabControlSelectionChangedEventArgs(RoutedEvent routedEvent, int newSelectedIndex, int oldSelectedIndex, object newSelectedItem)
            : base(routedEvent)
        {
            NewSelectedIndex = newSelectedIndex;
            OldSelectedIndex = oldSelectedIndex;
            NewSelectedItem = newSelectedItem;
        }

        public int NewSelectedIndex { get; }
        public int OldSelectedIndex { get; }
        public object NewSelectedItem { get; }
    }

    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    public class DXTabControl : TabControl
    {
        public static new readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Direct, typeof(TabControlSelectionChangedEventHandler), typeof(DXTabControl));

        public new event TabControlSelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        int lastIndex = -1;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (e.OriginalSource != this) return;
            RaiseEvent(new TabControlSelectionChangedEventArgs(SelectionChangedEvent, SelectedIndex, lastIndex, SelectedItem));
            lastIndex = SelectedIndex;
        }

        public void SelectTabItem(int index) => SelectedIndex = index;

        public void SelectTabItem(DXTabItem item) => SelectedItem = item;

        public void ShowTabItem(int index, bool selectItem = false)
        {
            if (Items[index] is UIElement item) item.Visibility = Visibility.Visible;
            if (selectItem) SelectedIndex = index;
        }

        public void HideTabItem(int index, bool selectNext = false)
        {
            if (Items[index] is UIElement item) item.Visibility = Visibility.Collapsed;
            if (selectNext && SelectedIndex == index)
                for (int i = 0; i < Items.Count; i++)
                    if (!(Items[i] is UIElement e) || e.Visibility == Visibility.Visible) { SelectedIndex = i; break; }
        }
    }

    public class DXTabItem : TabItem
    {
    }

    public class ContentControlBase : ContentControl
    {
    }

    public class DXButton : Button
    {
    }

    /// <summary>A theme's resources merged into a dictionary; the stand-in has no themes, so it holds none.</summary>
    public class ThemeDictionaryExtension : ResourceDictionary
    {
        public string ControlName { get; set; }
        public string ThemeName { get; set; }
    }

    /// <summary>Images of the DevExpress.Images assembly, addressed by their path in it.</summary>
    public static class DXImageHelper
    {
        const string ImagesAssembly = "DevExpress.Images.v21.1";

        public static Uri GetImageUri(string path)
        {
            string p = (path ?? string.Empty).Replace('\\', '/').TrimStart('/');
            if (p.IndexOf('/') < 0) p = "Images/" + p;
            return new Uri("pack://application:,,,/" + ImagesAssembly + ";component/" + p, UriKind.Absolute);
        }

        public static ImageSource GetImageSource(string path)
        {
            Uri uri = GetImageUri(path);
            // An .svg path gives an empty DrawingImage here, which draws nothing, whereas
            // DevExpress renders the SVG image.
            if (uri.AbsolutePath.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
                return new DrawingImage();
            return new BitmapImage(uri);
        }
    }

    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class DXImageExtension : MarkupExtension
    {
        public DXImageExtension() { }
        public DXImageExtension(string image) { Image = image; }

        public string Image { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return DXImageHelper.GetImageSource(Image);
        }
    }
}
