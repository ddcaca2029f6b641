// Stand-in for DevExpress WPF v21.1 NavPaneExpandedChangingEventArgs (not served by any registry): tells a navigation pane's handler whether the pane is about to expand.
using System.ComponentModel;

namespace DevExpress.Xpf.NavBar
{
    public class NavPaneExpandedChangingEventArgs : CancelEventArgs
    {
        public bool IsExpanded { get; }
    }

    public delegate void NavPaneExpandedChangingEventHandler(object sender, NavPaneExpandedChangingEventArgs e);
}
