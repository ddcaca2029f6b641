/*
 * Base window that reads the logged-in user's theme name and applies it as the DevExpress
 * application theme each time an instance is constructed.
 */
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Threading;
using MibeVio;
using Entity;
using BLL;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Editors;
using System.Drawing.Printing;
using System.Windows.Controls.Primitives;

namespace MibeVio.GeneralUIs
{
    /// <summary>
    /// Interaction logic for DXWindow_Default.xaml
    /// </summary>
    public partial class DXWindow_Default : DXWindow
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this value is already set when
        /// updateTheme reads it.
        /// </summary>
        public string ApplicationThemeName = Login.get.User.getTheme();
        public DXWindow_Default()
        {
            // Runs before InitializeComponent, so the theme is set before the XAML content is
            // built.
            updateTheme();
            InitializeComponent();
            
        }

        private async void updateTheme()
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = ApplicationThemeName;
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();
        }

    }
}
