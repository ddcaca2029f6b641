// Stand-in for DevExpress WPF v21.1 Windows UI controls (DevExpress is not served by any registry): the navigation
// frame shows the content it navigates to and raises Navigating first.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace DevExpress.Xpf.WindowsUI
{
    public static class WinUIMessageBox
    {
        /// <summary>Asks the user in a message box (a plain WPF one) and returns the answer.</summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return owner != null
                ? MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options)
                : MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options);
        }
    }

    public class NavigationFrame : ContentControl
    {
        public event NavigatingEventHandler Navigating;

        /// <summary>Shows source (the stand-in takes the object itself as the page) unless Navigating cancels.</summary>
        public void Navigate(object source)
        {
            var e = new NavigatingEventArgs(source);
            Navigating?.Invoke(this, e);
            if (!e.Cancel) Content = source;
        }
    }
}

namespace DevExpress.Xpf.WindowsUI.Navigation
{
    public class NavigatingEventArgs : RoutedEventArgs
    {
        public NavigatingEventArgs(object source) { Source = source; }
        public new object Source { get; }
        public bool Cancel { get; set; }
    }

    public delegate void NavigatingEventHandler(object sender, NavigatingEventArgs e);
}
