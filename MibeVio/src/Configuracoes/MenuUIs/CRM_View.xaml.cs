/*
 * Code-behind for the CRM menu view that builds its XAML components and keeps the Principal it is
 * given.
 */
using Entity;
using System.Windows;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for CRM_View.xaml
    /// </summary>
    public partial class CRM_View
    {
        private Principal principal;

        public CRM_View(Principal p)
        {
            InitializeComponent();
            principal = p;
        }
    }
}
