/*
 * Small modal dialog that records which payment type the user chose. The money button or F2 sets
 * Dinheiro, the credit button or F3 sets the credit type, and either choice closes the dialog with
 * DialogResult true. Escape, or closing the window without choosing, ends it with false. In that
 * case TipoPagamento keeps its default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using Util;
using Entity;
using System.Data.Entity;
using BLL;

namespace MibeVio.Comercial.SaidaUIs {
    public partial class TrocaSimplificadaPagamentoUI : DXRibbonWindow, IDisposable {
       
        /// <summary>
        /// Read by the caller after ShowDialog. If nothing was chosen, it stays OutroPagamento.
        /// </summary>
        public Movimento_Financeiro.TIPO TipoPagamento = Movimento_Financeiro.TIPO.OutroPagamento;

        public TrocaSimplificadaPagamentoUI() {
            InitializeComponent();
        }

        public void Dispose() {
           
        }

        private void btnDinheiro_Click(object sender, EventArgs e) {
            setDinheiro();
        }

        void setDinheiro() {
            try {
                TipoPagamento = Movimento_Financeiro.TIPO.Dinheiro;
                // Setting DialogResult on a window shown with ShowDialog is what returns true to
                // the caller.
                DialogResult = true;
                Close();

            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void btnCredito_Click(object sender, EventArgs e) {
            setCredito();
        }

        void setCredito() {
            try {
                TipoPagamento = Movimento_Financeiro.TIPO.CreditoCredioSelvavio;
                DialogResult = true;
                Close();

            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void closeWindow() {
            DialogResult = false;
            Close();
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Escape)) {
                closeWindow();
                return;

            } else if (e.Key.Equals(Key.F2)) {
                setDinheiro();
                return;

            } else if (e.Key.Equals(Key.F3)) {
                setCredito();
                return;

            }
        }

        private void DXRibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Closing the window any other way, such as with the title-bar button, leaves
            // DialogResult null, so it is set to false here to tell the caller that nothing was
            // chosen.
            if (DialogResult == null) DialogResult = false;
        }
    }
}
