// Stand-in for DevExpress WPF v21.1 layout control (DevExpress is not served by any registry): groups stack their
// items in their orientation like a StackPanel, items show their content; nothing of their own is drawn.
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.LayoutControl
{
    /// <summary>
    /// Layout groups are StackPanels here, horizontal unless they are GroupBoxes, and
    /// LayoutControl.GetChildren lists their elements, descending into nested groups only; headers,
    /// labels and tile sizes are stored without being drawn.
    /// </summary>
    public enum LayoutGroupView { Group, GroupBox, Tabs }

    public enum LayoutItemLabelPosition { Left, Top }

    public enum TileSize { Small, Large }

    public class LayoutGroup : StackPanel
    {
        public LayoutGroup() { Orientation = Orientation.Horizontal; }

        public static readonly DependencyProperty HeaderProperty = Dp.Reg<LayoutGroup, object>(nameof(Header));
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        /// <summary>
        /// Nothing reads View, so a GroupBox or Tabs view lays out as a plain stack, unlike
        /// DevExpress, which draws a framed box or tab headers.
        /// </summary>
        public LayoutGroupView View { get; set; }
        public Thickness Padding { get; set; }
    }

    public class LayoutControl : LayoutGroup
    {
        /// <summary>The elements in the layout: its children and, when recursive, those of its groups.</summary>
        public IEnumerable<FrameworkElement> GetChildren(bool recursive)
        {
            var list = new List<FrameworkElement>();
            Collect(this, recursive, list);
            return list;
        }

        static void Collect(Panel panel, bool recursive, List<FrameworkElement> list)
        {
            foreach (UIElement child in panel.Children)
            {
                if (child is FrameworkElement fe) list.Add(fe);
                if (recursive && child is LayoutGroup group) Collect(group, true, list);
            }
        }

        public static readonly DependencyProperty AllowVerticalSizingProperty = Dp.Attached<LayoutControl, bool>("AllowVerticalSizing");
        public static bool GetAllowVerticalSizing(DependencyObject d) => (bool)d.GetValue(AllowVerticalSizingProperty);
        public static void SetAllowVerticalSizing(DependencyObject d, bool value) => d.SetValue(AllowVerticalSizingProperty, value);
    }

    public class GroupBox : LayoutGroup
    {
        public GroupBox() { Orientation = Orientation.Vertical; }

        public Visibility TitleVisibility { get; set; }
        public Brush BorderBrush { get; set; }

        public static readonly RoutedEvent MouseDoubleClickEvent = Control.MouseDoubleClickEvent.AddOwner(typeof(GroupBox));

        public event MouseButtonEventHandler MouseDoubleClick
        {
            add => AddHandler(MouseDoubleClickEvent, value);
            remove => RemoveHandler(MouseDoubleClickEvent, value);
        }
    }

    public class LayoutItem : ContentControl
    {
        public static readonly DependencyProperty LabelProperty = Dp.Reg<LayoutItem, object>(nameof(Label));
        public object Label { get => GetValue(LabelProperty); set => SetValue(LabelProperty, value); }

        public LayoutItemLabelPosition LabelPosition { get; set; }
        public HorizontalAlignment LabelHorizontalAlignment { get; set; }
        public VerticalAlignment LabelVerticalAlignment { get; set; }
        public bool IsAdaptive { get; set; } = true;
        public bool AddColonToLabel { get; set; }
    }

    public class Tile : Button
    {
        public static readonly DependencyProperty HeaderProperty = Dp.Reg<Tile, object>(nameof(Header));
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public TileSize Size { get; set; } = TileSize.Large;
    }

    public class TileLayoutControl : LayoutControl
    {
    }
}
