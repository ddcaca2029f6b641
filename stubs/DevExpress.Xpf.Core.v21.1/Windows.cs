// Stand-in for DevExpress WPF v21.1 windows (DevExpress is not served by any registry):
// plain WPF windows that keep their state and draw nothing of their own.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
        public bool BorderEffectActive { get; set; }
        public Color BorderEffectColor { get; set; }
        public ObservableCollection<object> HeaderItems { get; } = new ObservableCollection<object>();
        public bool ShowIcon { get; set; } = true;
    }

    public class DXWindow : Window
    {
        /// <summary>Names of the parts of the window's title bar.</summary>
        public enum ButtonParts { PART_CloseButton }
    }
}
