using BLL;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using System.Windows;

namespace Conversor
{
    /// <summary>
    /// Interaction logic for MagoUI.xaml
    /// </summary>
    public partial class MagoUI : Window
    {
        public MagoUI()
        {
            // Only loads the XAML; the window defines no content.
            InitializeComponent();
        }
    }
}
