using System.Windows.Controls;

namespace MibeVio
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen_View : UserControl
    {
        /// <summary>
        /// Content shown by DXSplashScreen.Show after a successful LoginUI login.
        /// </summary>
        public SplashScreen_View()
        {
            InitializeComponent();
        }
    }
}
