// Stand-in for DevExpress WPF v21.1 navigation bar (DevExpress is not served by any registry): groups keep their
// content and raise Click; nothing of their own is drawn.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.NavBar
{
    public enum DisplaySource { Items, Content }

    public class NavBarViewBase : DependencyObject
    {
    }

    public class NavigationPaneView : NavBarViewBase
    {
    }

    public class NavBarGroup : FrameworkContentElement
    {
        public object Header { get; set; }
        public object Content { get; set; }
        public DisplaySource DisplaySource { get; set; }

        public event EventHandler Click;
    }

    public class NavBarGroupCollection : ObservableCollection<NavBarGroup>
    {
        public NavBarGroup this[string name] { get { foreach (NavBarGroup g in this) if (g.Name == name) return g; return null; } }
    }

    public class NavBarControl : Control
    {
        public NavBarGroupCollection Groups { get; } = new NavBarGroupCollection();
        public NavBarGroup ActiveGroup { get; set; }
        public NavBarViewBase View { get; set; }
    }
}
