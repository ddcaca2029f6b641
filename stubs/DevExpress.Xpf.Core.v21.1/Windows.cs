// Stand-in for DevExpress WPF v21.1 windows (DevExpress is not served by any registry):
// plain WPF windows that keep their state and draw nothing of their own.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
    }

    public class DXWindow : Window
    {
    }
}
