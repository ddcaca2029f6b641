// Stand-in for DevExpress WPF v21.1 bars (DevExpress is not served by any registry): bar items, links and
// containers keep their settings and raise ItemClick when clicked; they draw nothing of their own.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    /// <summary>What a bar, menu or ribbon group holds: a bar item or a link to one.</summary>
    public interface IBarItem
    {
    }

    public enum GlyphSize { Default, Small, Large, Custom }

    public enum BarItemAlignment { Default, Near, Right, Left = Near }

    public enum BarItemDisplayMode { Default, Content, ContentAndGlyph }

    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, All = 7 }

    public enum BarContainerType { None, Left, Top, Right, Bottom }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Item is never assigned in this stub, so it is always null; in DevExpress it holds the
        /// bar item that was clicked.
        /// </summary>
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemLinkCollection : ObservableCollection<IBarItem>
    {
    }

    public class BarItem : FrameworkContentElement, IBarItem
    {
        public static readonly DependencyProperty ContentProperty = Dp.Reg<BarItem, object>(nameof(Content));
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public static readonly DependencyProperty GlyphProperty = Dp.Reg<BarItem, ImageSource>(nameof(Glyph));
        public ImageSource Glyph { get => (ImageSource)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }

        public static readonly DependencyProperty LargeGlyphProperty = Dp.Reg<BarItem, ImageSource>(nameof(LargeGlyph));
        public ImageSource LargeGlyph { get => (ImageSource)GetValue(LargeGlyphProperty); set => SetValue(LargeGlyphProperty, value); }

        public static readonly DependencyProperty IsVisibleProperty = Dp.Reg<BarItem, bool>(nameof(IsVisible), true);
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        public static readonly DependencyProperty ForegroundProperty = Dp.Reg<BarItem, Brush>(nameof(Foreground));
        public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }

        public DataTemplate ContentTemplate { get; set; }
        public GlyphSize GlyphSize { get; set; }
        public BarItemAlignment Alignment { get; set; }
        public HorizontalAlignment ItemLinksAlignment { get; set; }
        public BarItemDisplayMode BarItemDisplayMode { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        public KeyGesture KeyGesture { get; set; }

        /// <summary>
        /// Nothing in this stub raises ItemClick or ItemDoubleClick, since only BarItem itself
        /// could and its code never does; in DevExpress they fire when a link of the item is
        /// clicked or double-clicked.
        /// </summary>
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemDoubleClick;

        /// <summary>The type of the links that show this item.</summary>
        protected virtual Type GetLinkType() => typeof(BarItemLink);
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarItem
    {
        /// <summary>
        /// IsChecked is a plain property in this stub, so a XAML Binding cannot target it and
        /// clicking the item never changes it; in DevExpress it is a dependency property that a
        /// click toggles.
        /// </summary>
        public bool? IsChecked { get; set; }
    }

    public class BarStaticItem : BarItem
    {
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
        public bool ShowBorder { get; set; } = true;
    }

    [ContentProperty(nameof(EditSettings))]
    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BarEditItem)d).EditValueChanged?.Invoke(d, new EditValueChangedEventArgs(e.NewValue))));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public BaseEditSettings EditSettings { get; set; }
        public double EditWidth { get; set; }

        public event EditValueChangedEventHandler EditValueChanged;
    }

    [ContentProperty(nameof(ItemLinks))]
    public class BarSubItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    [ContentProperty(nameof(ItemLinks))]
    public class BarLinkContainerItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    /// <summary>A link shows the bar item named BarItemName in a bar, menu or ribbon group.</summary>
    public class BarItemLink : FrameworkContentElement, IBarItem
    {
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// Item is not looked up from BarItemName in this stub and stays as set; in DevExpress the
        /// link finds the item of that name among its bar manager's items.
        /// </summary>
        public string BarItemName { get; set; }
        public double ItemWidth { get; set; } = double.NaN;
        public BarItem Item { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarStaticItemLink : BarItemLink
    {
    }

    /// <summary>The panel that lays out a bar item link's glyph and content.</summary>
    public class ItemBorderControl : ContentControl
    {
        public Thickness CommonContentMargin { get; set; }
    }

    /// <summary>The control that shows a static item's link; the stand-in builds no layout panel, so LayoutPanel stays empty.</summary>
    public class BarStaticItemLinkControl : Control
    {
        public BarStaticItemLinkControl() { }
        /// <summary>
        /// The link argument is dropped in this stub; in DevExpress this constructor attaches the
        /// control to that link.
        /// </summary>
        public BarStaticItemLinkControl(BarStaticItemLink link) { }

        protected ItemBorderControl LayoutPanel { get; set; }

        protected virtual void UpdateLayoutPanelShowGlyph() { }
        protected virtual void UpdateLayoutPanelActualGlyph() { }
    }

    public class BarEditItemLink : BarItemLink
    {
    }

    public class BarSubItemLink : BarItemLink
    {
    }

    public class BarLinkContainerItemLink : BarItemLink
    {
    }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; }
        public double Offset { get; set; }
    }

    [ContentProperty(nameof(ItemLinks))]
    public class Bar : FrameworkElement
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public BarDockInfo DockInfo { get; set; } = new BarDockInfo();
        public string Caption { get; set; }
        public bool AllowCollapse { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowRename { get; set; } = true;
        public bool DrawBorder { get; set; } = true;
        public bool IsMainMenu { get; set; }
        public bool UseOnlyVisibleItemsInMenus { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public class BarManagerCategory : FrameworkContentElement
    {
        public bool CanBeRemoved { get; set; } = true;
        public bool IsTemporary { get; set; }
    }

    /// <summary>Holds the window's bar items and bars around its content; bar items may also be given as direct children.</summary>
    [ContentProperty(nameof(Children))]
    public class BarManager : ContentControl
    {
        public BarManager() { Children = new ChildCollection(this); }

        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
        public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();
        public ObservableCollection<BarManagerCategory> Categories { get; } = new ObservableCollection<BarManagerCategory>();
        public bool AllowCustomization { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
        public bool CreateStandardLayout { get; set; }

        /// <summary>
        /// This event is never raised in this stub; in DevExpress the manager raises it for a click
        /// on any of its items.
        /// </summary>
        public event ItemClickEventHandler ItemClick;

        /// <summary>The bar manager that an element belongs to: the element itself or the nearest one above it.</summary>
        public static BarManager GetBarManager(DependencyObject d)
        {
            for (; d != null; d = LogicalTreeHelper.GetParent(d) ?? (d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) : null))
                if (d is BarManager m) return m;
            return null;
        }

        /// <summary>The children written inside the manager: bar items join Items, anything else becomes its content.</summary>
        public Collection<object> Children { get; }

        sealed class ChildCollection : Collection<object>
        {
            readonly BarManager owner;
            public ChildCollection(BarManager owner) { this.owner = owner; }

            protected override void InsertItem(int index, object item)
            {
                base.InsertItem(index, item);
                if (item is BarItem barItem) owner.Items.Add(barItem);
                else owner.Content = item;
            }
        }

        static readonly DependencyProperty ItemsOfProperty = Dp.Attached<BarManager, ObservableCollection<BarItem>>("ItemsOf");

        /// <summary>Bar items declared on another element for the manager above it.</summary>
        public static ObservableCollection<BarItem> GetItems(DependencyObject d)
        {
            var items = (ObservableCollection<BarItem>)d.GetValue(ItemsOfProperty);
            if (items == null) d.SetValue(ItemsOfProperty, items = new ObservableCollection<BarItem>());
            return items;
        }
    }

    [ContentProperty(nameof(ItemLinks))]
    public class ToolBarControl : Control
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public string Caption { get; set; }
        public bool AllowCustomizationMenu { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool ShowDragWidget { get; set; } = true;
    }

    public class BarContainerControl : ContentControl
    {
    }

    public class PopupMenu : FrameworkContentElement
    {
        public BarItemLinkCollection Items { get; } = new BarItemLinkCollection();
    }

    /// <summary>A change that a control makes to its own bars or ribbon: RemoveAction takes out the element named ElementName.</summary>
    public class RemoveAction : DependencyObject
    {
        public string ElementName { get; set; }
    }
}
