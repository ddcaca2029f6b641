/*
 * Code-behind for the financial menu view that builds its XAML components and keeps the Principal
 * it is given.
 */
using Entity;
using System.Windows;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Financeiro_View.xaml
    /// </summary>
    public partial class Financeiro_View
    {
        private Principal principal;

        public Financeiro_View(Principal p)
        {
            InitializeComponent();
            principal = p;
        }
    }
}
