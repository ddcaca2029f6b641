/*
 * Read-only window that lists the totals of either a whole Movimento or a single Movimento_Produto
 * in a grid. The two constructors differ only in the title and in which object supplies the
 * totals. The close button and Escape close the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using Entity;
using Util.Exceptions;

namespace Gourmet
{
    /// <summary>
    /// Lógica interna para Venda_RapidaUI_Totais.xaml
    /// </summary>
    public partial class Venda_RapidaUI_Totais : DXWindow
    {
        public Venda_RapidaUI_Totais(Movimento m)
        {
            InitializeComponent();
            // The chained assignment gives the window title and the header text the same caption.
            this.txtTitulo.Text = this.Title = " Totais do Movimento";
            gridControl.ItemsSource = m.getTotais();
        }
        public Venda_RapidaUI_Totais(Movimento_Produto mp)
        {
            InitializeComponent();
            this.txtTitulo.Text = this.Title = " Totais do item";
            gridControl.ItemsSource = mp.getTotais();
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Close();
        }
    }
}
