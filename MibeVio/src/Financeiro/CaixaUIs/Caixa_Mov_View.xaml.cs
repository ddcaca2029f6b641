/*
 * Menu view for cash movement, hosted inside the Principal window. Each menu item either opens a
 * separate non-modal window or swaps the host's document frame to the register view. Errors raised
 * while opening go to the host's bResult label instead of a message box. The constructor checks
 * the current user's serial type before the UI is built.
 */
using BLL;
using DevExpress.Xpf.Bars;
using MibeVio.Financeiro.Relatorios.CaixasUIs;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Lógica interna para Caixa_Mov_View.xaml
    /// </summary>
    public partial class Caixa_Mov_View : UserControl
    {
        /// <summary>
        /// Host window, used for its bResult status label and its documentFrame navigation.
        /// </summary>
        private Principal winPai;

        public Caixa_Mov_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();

            this.winPai = p;
        }

        private void bbiMovimentar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Caixa_MovUI win = new Caixa_MovUI();
                // Show is non-modal, so each click opens a new window.
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biRelatorios_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                RelCaixaMovUI win = new RelCaixaMovUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biFechamentos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                RelCaixaFechamentoUI win = new RelCaixaFechamentoUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biCaixa_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Passes the same host on, so the new view can report to and navigate the same
                // frame.
                winPai.documentFrame.Navigate(new Caixa_View(this.winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biCxAbertos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Caixa_ConsultaUI win = new Caixa_ConsultaUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
