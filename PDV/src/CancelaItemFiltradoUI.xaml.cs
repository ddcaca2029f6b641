/*
 * Modal list of sale lines from which the user picks one to cancel. The grid binds to the list
 * passed in. Return, double-click or OK confirm the selected row; F2 or btnSelecionarTodos set
 * cancelaTodos before confirming; Escape closes with false. Confirming stores the row's Linha.
 * When a cancellation reason is mandatory, it also opens Cancela_ItemUI in cancelaByCodigo mode
 * and copies back its reason and notes. The caller reads linha, cancelaTodos, MotivoCancelamento
 * and Obs after a true DialogResult.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace PDV
{
    /// <summary>
    /// Interaction logic for CancelaItemFiltradoUI.xaml
    /// </summary>
    public partial class CancelaItemFiltradoUI : ThemedWindow, System.IDisposable
    {
        /// <summary>
        /// Value of the selected row's "Linha" column. It stays 0 until a confirmation reads it.
        /// </summary>
        public int linha = 0;
        public List<Movimento_Linha_PDV> listMovimento = new List<Movimento_Linha_PDV>();
        public Funcionario selVendedor = new Funcionario();
        public MotivoCancelamento MotivoCancelamento = new MotivoCancelamento();
        /// <summary>
        /// Set by select-all and cleared in callConfirm's catch, so a failed F2 attempt does not
        /// carry into a later single-row confirm.
        /// </summary>
        public bool cancelaTodos = false;
        public string Obs = string.Empty;
        public CancelaItemFiltradoUI(List<Movimento_Linha_PDV> listMovimento, Funcionario Vendedor)
        {
            InitializeComponent();

            // The window's theme follows the logged-in user's theme.
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            this.listMovimento = listMovimento;
            selVendedor = Vendedor;
            fillListProdutos(listMovimento);
            gridProdutos.selectFirstItem();
        }

        #region Metodos
        private void fillListProdutos(List<Movimento_Linha_PDV> listMovimento)
        {
            gridProdutos.DataContext = listMovimento;
            gridProdutos.RefreshData();
            // The selection is cleared after the refresh, and the constructor then selects the
            // first row.
            gridProdutos.SelectedItem = null;
        }
        private void callConfirm()
        {
            try
            {
                linha = gridProdutos.getIntValueFromSelectedItemAndValidateRow("Linha");
                // Only when a reason is mandatory for item cancellation is the reason dialog
                // opened. Otherwise the window confirms with a default MotivoCancelamento and an
                // empty Obs.
                if (BLL.CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, BLL.Tipo.CANCELAMENTO))
                {
                    // linha is passed as maxLinhas. With cancelaByCodigo true, Cancela_ItemUI
                    // takes it as its own Linha and hides the line field.
                    using (Cancela_ItemUI frmCanceitem = new Cancela_ItemUI(linha, selVendedor, cancelaByCodigo: true))
                    {
                        if (frmCanceitem.ShowDialog().Value)
                        {
                            MotivoCancelamento = frmCanceitem.MotivoCancelamento;
                            Obs = frmCanceitem.Obs;
                            DialogResult = true;
                        }
                        else
                            throw new ExceptionFP("Obrigatório motivo para cancelar item.");

                    }
                }
                else
                    DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                cancelaTodos = false;
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion

        #region Eventos
        private void btnOK_Click(object sender, RoutedEventArgs e) => callConfirm();

        private void tableViewProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and F2 are checked independently of each other.
            if (e.Key.Equals(Key.Return))
                callConfirm();

            if (e.Key.Equals(Key.F2))
                callSelecionaTodos();
        }

        private void callSelecionaTodos()
        {
            cancelaTodos = true;
            callConfirm();
        }

        private void tableViewProdutos_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => callConfirm();

        private void btnSelecionarTodos_Click(object sender, RoutedEventArgs e) => callSelecionaTodos();

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
            {
                // The Escape key-up is marked handled so it does not propagate further.
                e.Handled = true;
                DialogResult = false;
                Close();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Empty; it exists so callers can use the window in a using block.
        /// </summary>
        public void Dispose() { }
        #endregion
    }
}
