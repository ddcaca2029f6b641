/*
 * User control for the "Outros" menu page, which keeps the Principal passed to its constructor and
 * defines no other behaviour here.
 */
using DevExpress.Xpf.Docking;
using Entity;
using System.Windows;
using System.Windows.Controls;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Outros_View.xaml
    /// </summary>
    public partial class Outros_View : UserControl
    {
        private Principal principal;

        public Outros_View(Principal p)
        {
            InitializeComponent();
            this.principal = p;
        }

        
    }
}
