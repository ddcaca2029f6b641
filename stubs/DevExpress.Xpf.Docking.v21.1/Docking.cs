// Stand-in for DevExpress WPF Docking v21.1 (DevExpress is not served by any registry): a dock layout of groups and
// panels that stack their content like a StackPanel; nothing of their own is drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

namespace DevExpress.Xpf.Docking
{
    public class LayoutGroup : StackPanel
    {
        public string Caption { get; set; }
    }

    public class LayoutPanel : ContentControl
    {
        public string Caption { get; set; }
        public bool AllowClose { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
    }

    [ContentProperty(nameof(LayoutRoot))]
    public class DockLayoutManager : Decorator
    {
        public LayoutGroup LayoutRoot { get => Child as LayoutGroup; set => Child = value; }
    }
}
