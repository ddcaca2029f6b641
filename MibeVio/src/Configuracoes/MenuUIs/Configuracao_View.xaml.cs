/*
 * Code-behind for the configuration menu view that builds its XAML components and keeps the
 * Principal it is given.
 */
using Entity;
using System.Windows;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Configuracao_View.xaml
    /// </summary>
    public partial class Configuracao_View
    {
        private Principal principal;

        public Configuracao_View(Principal p)
        {
            InitializeComponent();
            principal = p;
        }
    }
}
