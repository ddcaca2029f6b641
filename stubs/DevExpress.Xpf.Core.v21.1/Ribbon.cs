// Stand-in for DevExpress WPF v21.1 ribbon (DevExpress is not served by any registry): the ribbon window,
// control, categories, pages, groups and status bar keep their items and settings and draw nothing of their own.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Ribbon
{
    public enum RibbonStyle { Office2010, Office2019 }

    public enum RibbonQuickAccessToolbarShowMode { Default, Hide }

    public class DXRibbonWindow : DXWindow
    {
    }

    [ContentProperty(nameof(ItemLinks))]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public string Caption { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
    }

    [ContentProperty(nameof(Groups))]
    public class RibbonPage : FrameworkContentElement
    {
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
        public string Caption { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsSelected { get; set; }
    }

    /// <summary>The control that shows one page's groups.</summary>
    public class RibbonPageGroupsControl : Control
    {
        public RibbonPage Page { get; set; }
    }

    /// <summary>The panel that holds the pages' group controls.</summary>
    public class RibbonPagesItemsPanel : Panel
    {
    }

    [ContentProperty(nameof(Pages))]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
        public IList<RibbonPage> ActualPages => Pages;
        public string Caption { get; set; }
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }

    public class RibbonPageCategory : RibbonPageCategoryBase
    {
    }

    /// <summary>The ribbon: its Items are its page categories (first, in order) and then the bar items its pages link to.</summary>
    [ContentProperty(nameof(Categories))]
    public class RibbonControl : Control
    {
        public RibbonControl() { Categories = new CategoryCollection(this); }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        /// <summary>The page categories written inside the ribbon; each one also takes its place among the Items.</summary>
        public Collection<RibbonPageCategoryBase> Categories { get; }

        sealed class CategoryCollection : Collection<RibbonPageCategoryBase>
        {
            readonly RibbonControl owner;
            public CategoryCollection(RibbonControl owner) { this.owner = owner; }

            protected override void InsertItem(int index, RibbonPageCategoryBase item)
            {
                base.InsertItem(index, item);
                owner.Items.Insert(index, item);
            }
        }
        public object ApplicationButtonMenu { get; set; }
        public string ApplicationButtonText { get; set; }
        public bool AllowCustomizeMenu { get; set; } = true;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public RibbonStyle RibbonStyle { get; set; }
        public bool ShowApplicationButton { get; set; } = true;
        public bool ShowCustomizeButton { get; set; } = true;
        public bool ShowQatCustomizeItem { get; set; } = true;
        public bool ShowQatLocationSelector { get; set; } = true;
        public RibbonQuickAccessToolbarShowMode ToolbarShowMode { get; set; }
        public bool AllowSimplifiedRibbon { get; set; }
        public bool IsSimplified { get; set; }
        /// <summary>The page on show; setting it marks that page alone as selected.</summary>
        public RibbonPage SelectedPage
        {
            get => selectedPage;
            set
            {
                selectedPage = value;
                foreach (object item in Items)
                    if (item is RibbonPageCategoryBase category)
                        foreach (RibbonPage page in category.Pages) page.IsSelected = page == value;
            }
        }

        RibbonPage selectedPage;
    }

    [ContentProperty(nameof(LeftItems))]
    public class RibbonStatusBarControl : Control
    {
        public BarItemLinkCollection LeftItems { get; } = new BarItemLinkCollection();
        public BarItemLinkCollection RightItems { get; } = new BarItemLinkCollection();
        public BarItemLinkCollection LeftItemLinks { get; } = new BarItemLinkCollection();
        public BarItemLinkCollection RightItemLinks { get; } = new BarItemLinkCollection();
        public bool AllowCustomizationMenu { get; set; } = true;
    }
}
