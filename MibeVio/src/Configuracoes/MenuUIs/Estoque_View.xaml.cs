/*
 * Code-behind for the stock menu view that builds its XAML components and keeps the Principal it
 * is given.
 */
using Entity;
using System.Windows;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Estoque_View.xaml
    /// </summary>  
    public partial class Estoque_View
    {
        private Principal principal;

        public Estoque_View(Principal p)
        {
            InitializeComponent();
            principal = p;
        }
    }
}
