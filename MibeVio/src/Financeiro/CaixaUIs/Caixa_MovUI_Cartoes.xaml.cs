/*
 * Shows the open card or cheque entries of one cash register, lets the user narrow them by issue
 * date and returns the ids of the rows the user picks. The constructor loads the full list once
 * into listObjs, then configTela sets title and columns by type and pre-selects rows whose ids
 * were passed in. Date filters always work over that cached list in memory, without a new query.
 * On confirm, the ids of the selected rows are read back from the grid's "FC.Ide" column into
 * idesCartoes or idesCheques, depending on tipo, and DialogResult is set to true.
 */
using DevExpress.Xpf.Core;
using Entity;
using BLL;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Lógica interna para Caixa_MovUI_Cartoes.xaml
    /// </summary>
    public partial class Caixa_MovUI_Cartoes : DXWindow
    {
        private Caixa selCaixa;
        /// <summary>
        /// Holds the type enum as the one-character string of its char value; it is sent to the BLL
        /// query and compared again in selecionaRegistros to pick which output list to fill.
        /// </summary>
        private string tipo;
        /// <summary>
        /// Public outputs: only the list matching tipo is assigned in this class, so the other one
        /// stays null.
        /// </summary>
        public List<Guid> idesCartoes;
        public List<Guid> idesCheques;
        /// <summary>
        /// Filter bounds read from the date editors in callFiltrar; a bound counts only when
        /// isNotDefaultDate is true.
        /// </summary>
        private DateTime dtIniFiltro;
        private DateTime dtFinFiltro;

        /// <summary>
        /// Full unfiltered result, loaded once; each filter builds a new list from it, and clearing
        /// the filter binds it back directly.
        /// </summary>
        private List<Financeiro_ContaWrapper> listObjs;

        public Caixa_MovUI_Cartoes(Caixa caixa, Financeiro_Conta.TIPO tipo, List<Guid> ides)
        {
            InitializeComponent();
            selCaixa = caixa;
            this.tipo = ((Char)tipo).ToString();

            // The order matters: the grid must be filled before configTela, because pre-selection
            // scans the grid's rows.
            carregarItens();
            configTela(tipo, ides);
        }

        private void carregarItens()
        {
            try
            {
                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Carregando itens...");

                // The query is limited to the logged-in user's branch, this register's code and
                // the entry type.
                listObjs = Financeiro_ContaBLL.listCartoesRetiradaCaixa(Login.get.Filial.Codigo, selCaixa.Codigo, tipo).ToList();
                gridCartoes.ItemsSource = listObjs;
            }
            catch (Exception)
            {
                // The exception goes out of the constructor, but the finally block still closes
                // the splash screen first.
                throw;
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void configTela(Financeiro_Conta.TIPO tipo, List<Guid> ides)
        {
            // Clears any selection so that only the ids passed in end up selected.
            gridCartoes.UnselectAll();
            
            switch (tipo)
            {
                case Financeiro_Conta.TIPO.CHEQUE:
                    // Cheques have no card administrator and no net value, so those columns are
                    // hidden.
                    colAdminCartao.Visible = colAdminCartaoTipo.Visible = false;
                    Title = "Lista de cheques em aberto";
                    idesCheques = ides;
                    // lstIdes must be non-null whenever the grid has rows, because Contains is
                    // called on it for each row.
                    verificaItensParaSelecao(idesCheques);
                    colValorLiq.Visible = false;
                    break;

                case Financeiro_Conta.TIPO.CARTAO:
                    Title = "Lista de cartões em aberto";
                    idesCartoes = ides;
                    verificaItensParaSelecao(idesCartoes);
                    break;
            }

            gridCartoes.Focus();
        }

        private void verificaItensParaSelecao(List<Guid> lstIdes)
        {
            // Walks the visible rows by index and parses the display text of the "FC.Ide" column;
            // Guid.Parse throws if that text is not in a Guid format.
            for (int i = 0; i < gridCartoes.VisibleRowCount; i++)
            {
                Guid ide = Guid.Parse(gridCartoes.GetCellDisplayText(i, tableView1.Grid.Columns["FC.Ide"]).ToString());
                if (lstIdes.Contains(ide))
                    gridCartoes.SelectItem(i);
            }
        } 

        /// <summary>
        /// Runs when the grid finishes an async operation: hides the loading panel and shows a
        /// message only when no rows are visible.
        /// </summary>
        private void gridCartoes_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridCartoes.ShowLoadingPanel = false;

            if (gridCartoes.VisibleRowCount.Equals(0))
                bStatus.Content = "Nenhum registro localizado";
            else
                bStatus.Content = string.Empty;
        }

        private void selecionaRegistros()
        {
            try
            {
                List<Guid> lst = new List<Guid>();

                // Rebuilds the id list from scratch out of the current selection, so ids hidden by
                // a filter are not kept.
                foreach (int rowHandle in tableView1.Grid.GetSelectedRowHandles())
                {
                    String ide = gridCartoes.GetCellDisplayText(rowHandle, tableView1.Grid.Columns["FC.Ide"]).ToString();
                    lst.Add(Guid.Parse(ide));
                }

                // If tipo matches neither type, the collected list is dropped and neither output
                // changes.
                if (tipo.Equals(((Char)Financeiro_Conta.TIPO.CARTAO).ToString()))
                    idesCartoes = lst;
                else if (tipo.Equals(((Char)Financeiro_Conta.TIPO.CHEQUE).ToString()))
                    idesCheques = lst;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaRegistros();
                // Setting DialogResult also closes the window when it was opened with ShowDialog.
                this.DialogResult = true;
            }
            catch (ExceptionFP exFP)
            {
                // As in the other handlers, ExceptionFP messages go to the status bar and any
                // other error goes to a message box.
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnFiltrar_Click(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;

            try
            {
                callFiltrar();
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with only a start date, rows with Emissao on or after it
        /// stay; with only an end date, rows on or before it; with neither, the full list comes
        /// back.
        /// </summary>
        private void callFiltrar()
        {
            try
            {
                this.dtIniFiltro = this.txt_DataIN.getDateTimeValue();
                this.dtFinFiltro = this.txt_DataFN.getDateTimeValue();

                if (this.dtIniFiltro.isNotDefaultDate() && this.dtFinFiltro.isNotDefaultDate())
                {
                    // A final date earlier than the start date raises ExceptionFP before
                    // ItemsSource changes, so the grid keeps its previous rows.
                    if (this.dtFinFiltro < this.dtIniFiltro)
                        throw new ExceptionFP("A data final não pode ser superior à inicial");

                    this.gridCartoes.ItemsSource = this.listObjs.Where(i => i.FC.Emissao >= this.dtIniFiltro && i.FC.Emissao <= this.dtFinFiltro).ToList();
                }
                else if (this.dtIniFiltro.isNotDefaultDate())
                    this.gridCartoes.ItemsSource = this.listObjs.Where(i => i.FC.Emissao >= this.dtIniFiltro).ToList();
                else if (this.dtFinFiltro.isNotDefaultDate())
                    this.gridCartoes.ItemsSource = this.listObjs.Where(i => i.FC.Emissao <= this.dtFinFiltro).ToList();
                else
                    this.gridCartoes.ItemsSource = this.listObjs;

                // Refreshes and then clears the selection, so rows picked before filtering must be
                // picked again.
                this.gridCartoes.RefreshData();
                this.gridCartoes.UnselectAll();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void callAtalhoFiltro(KeyEventArgs e)
        {
            try
            {
                // Only the Return key triggers the filter; other keys do nothing.
                if (e.Key.Equals(Key.Return))
                    callFiltrar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnLimparFiltro_Click(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;

            try
            {
                this.txt_DataIN.EditValue = null;
                this.txt_DataFN.EditValue = null;
                // Restores the full cached list without a new query.
                this.gridCartoes.ItemsSource = this.listObjs;
                this.gridCartoes.RefreshData();
                this.gridCartoes.UnselectAll();
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txt_DataIN_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                callAtalhoFiltro(e);
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txt_DataFN_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                callAtalhoFiltro(e);
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
