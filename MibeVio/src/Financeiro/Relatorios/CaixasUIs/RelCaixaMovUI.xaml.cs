/*
 * Shows a cash box's entries, either for one cash movement passed to the constructor or for a
 * chosen caixa over a date range, along with the latest balance. Constructors set the mode flag
 * and selected movement, then initializeWindow checks permission, logs access, sets both dates to
 * today and runs configForm, which shapes the layout and calls callVisualizar. callVisualizar
 * validates the selection, stores the dates in fields and binds the main grid to an
 * instant-feedback source. That source's GetQueryable handler later reads the same fields to pick
 * its query. The user can also print the report or a single entry, open an entry's linked
 * accounts, and mark or unmark the report as a favorite.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using static Entity.Keys;
using Entity.Reports;
using MibeVio.Financeiro.CaixaUIs;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public partial class RelCaixaMovUI : ThemedWindow
    {
        /// <summary>
        /// Selected movement, set only by the movement constructor and read whenever
        /// tratarCaixa_Mov is true.
        /// </summary>
        private Financeiro_Caixa_Mov selCaixa_Mov;
        private Caixa selCaixa;
        /// <summary>
        /// Date range captured in callVisualizar and btnImprimir_Click; linq_GetQueryable reads
        /// these fields later rather than the editors.
        /// </summary>
        private DateTime dataIN;
        private DateTime dataFN;

        #region Delegates

        private delegate void SimpleDelegate();
        #endregion
        /// <summary>
        /// True when the window was opened for one movement; it decides the layout, the grid query,
        /// the balance lookup and which report is printed.
        /// </summary>
        private bool tratarCaixa_Mov = false;

        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();

        public RelCaixaMovUI()
        {
            initializeWindow();
        }

        public RelCaixaMovUI(int selectedTipoRelatorio)
        {
            initializeWindow();
        }

        public RelCaixaMovUI(Financeiro_Caixa_Mov fcm)
        {
            // These fields must be set before initializeWindow, because configForm inside it reads
            // tratarCaixa_Mov and selCaixa_Mov.
            selCaixa_Mov = fcm;
            selCaixa = fcm.CaixaObj;
            tratarCaixa_Mov = true;
            initializeWindow();
        }

        public void initializeWindow()
        {
            App.valCurrentUserActive(TIPO_SERIAL.DEFAULT);
            InitializeComponent();

            BLL.CommonBLL.valPermissao(Tela.RelatorioCaixaDiario, BLL.Tipo.Visualizar);
            BLL.LogBLL.save(BLL.Tipo.Visualizar, Tela.RelatorioCaixaDiario.logAcessou(), Tela.RelatorioCaixaDiario);

            // This reset also hits the caixa set by the movement constructor, so configForm takes
            // it again from selCaixa_Mov.CaixaObj in movement mode.
            this.selCaixa = new Caixa();

            txtDataIN.EditValue = DateTime.Now.Date;
            txtDataFN.EditValue = DateTime.Now.Date;

            // The stored favorite for this user and report decides which favorite button starts
            // visible.
            fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroCaixaDiario.Codigo));


            // Registers a class-wide handler for every TextEdit; BeginInvoke queues SelectAll on
            // the dispatcher so it runs after the current focus handling finishes.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
                               ((TextEdit)s).Dispatcher.BeginInvoke((SimpleDelegate)((TextEdit)s).SelectAll)));

            gridControl.ShowLoadingPanel = false;

            configForm();
        }

        private void configForm()
        {
            // Movement mode hides the date labels and the view button and locks the caixa group,
            // so only the movement's own data can be shown.
            if (tratarCaixa_Mov)
            {
                this.lblDataIN.Visibility = Visibility.Collapsed;
                this.lblDataFN.Visibility = Visibility.Collapsed;
                this.btnVisutalizar.Visibility = Visibility.Collapsed;
                this.selCaixa = this.selCaixa_Mov.CaixaObj;
                this.txtCaixa.Text = this.selCaixa.Codigo.ToString();
                this.lblCaixa__Nome.Label = this.selCaixa.Nome;
                this.txtMovimento.Label = this.selCaixa_Mov.Mov_Caixa.ToString();
                this.layCaixa.IsEnabled = false;
            }
            else
            {
                this.lblMov.Visibility = Visibility.Collapsed;
                this.txtCaixa.Focus();
            }

            // Loads data at once; with no caixa chosen, validForm throws and its message only
            // lands in the status bar.
            callVisualizar();
        }

        private void validForm()
        {
            // A zero caixa code means nothing is selected, and every report action here stops on
            // it.
            if (this.selCaixa.Codigo.isZero())
                throw new ExceptionFP("Selecione um caixa.");
        }

        private void callVisualizar()
        {
            try
            {
                validForm();

                // Dates come from the editors' display text, so the range used matches what the
                // user sees.
                this.dataIN = App.getDateTimeEdit(txtDataIN.DisplayText);
                this.dataFN = App.getDateTimeEdit(txtDataFN.DisplayText);

                BLL.LogBLL.save(BLL.Tipo.Visualizar, "Visualizou relatório de caixa da Filial " + Login.get.Filial.Codigo.ToString() + " Caixa " + this.selCaixa.Codigo.ToString() + " Data " + this.dataIN.ToShortDateString(), Tela.RelatorioCaixaDiario);

                this.gridControl.ShowLoadingPanel = true;
                // Instant feedback loads rows asynchronously; KeyExpression names the unique row
                // key, GetQueryable supplies the query and DismissQueryable runs when it is
                // released.
                LinqInstantFeedbackSource instantFeedbackSource = new LinqInstantFeedbackSource();
                instantFeedbackSource.KeyExpression = "Ide";
                instantFeedbackSource.GetQueryable += new EventHandler<GetQueryableEventArgs>(this.linq_GetQueryable);
                instantFeedbackSource.DismissQueryable += new EventHandler<GetQueryableEventArgs>(this.linq_DismissQueryable);
                gridControl.ItemsSource = instantFeedbackSource;

                List<Financeiro_Caixa> list = new List<Financeiro_Caixa>();
                if (tratarCaixa_Mov)
                {
                    // Movement mode takes the last balance of that movement; the result is wrapped
                    // in a one-item list because the second grid binds to a collection.
                    Financeiro_Caixa object_ = BLL.Financeiro_CaixaBLL.getUltimo_SaldoByCaixa_Mov(this.selCaixa_Mov.Ide);
                    list.Add(object_);
                    gridControl2.DataContext = list;
                }
                else
                {
                    DateTime lastDataMovimentoCaixa = BLL.Financeiro_CaixaBLL.getLastDataMovimentoCaixa(Login.get.Filial.Codigo, this.selCaixa.Codigo, this.dataIN, this.dataFN);
                    // A result of 1900-01-01 means no movement was found in the range, so the end
                    // date is used; for example a range ending on the 10th with no entries queries
                    // the balance as of the 10th.
                    if (lastDataMovimentoCaixa == new DateTime(1900, 1, 1))
                        lastDataMovimentoCaixa = this.dataFN;

                    Financeiro_Caixa object_ = BLL.Financeiro_CaixaBLL.getUltimo_Saldo(Login.get.Filial.Codigo, this.selCaixa.Codigo, lastDataMovimentoCaixa);
                    list.Add(object_);
                    gridControl2.DataContext = list;

                }

            }
            catch (Exception ex)
            {
                // Validation and lookup errors end up here and are shown in the status bar instead
                // of being raised.
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext dataContext = new ormDataContext();
            // The query follows the same mode flag as callVisualizar: the movement's entries, or
            // the caixa's entries between dataIN and dataFN for the logged-in branch.
            if (tratarCaixa_Mov)
                e.QueryableSource = BLL.Financeiro_CaixaBLL.listByCaixa_Mov(this.selCaixa_Mov.Ide);
            else
                e.QueryableSource = BLL.Financeiro_CaixaBLL.listByDate(Login.get.Filial.Codigo, this.selCaixa.Codigo, this.dataIN, this.dataFN).AsQueryable();

            List<Financeiro_Caixa> teste = BLL.Financeiro_CaixaBLL.listByDate(Login.get.Filial.Codigo, this.selCaixa.Codigo, this.dataIN, this.dataFN).ToList();

            // The context is kept on e.Tag so linq_DismissQueryable can get it back and dispose
            // it.
            e.Tag = dataContext;
        }

        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = false;
            // The empty-result message is set only after the asynchronous load ends, when
            // VisibleRowCount is final.
            if (this.gridControl.VisibleRowCount == 0)
                this.bStatus.Content = "Nenhum registro localizado";
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }

        private void fillCaixa()
        {
            // A zero code leaves the text box blank instead of showing 0.
            this.txtCaixa.EditValue = this.selCaixa.Codigo.isNotZero() ? this.selCaixa.Codigo.ToString() : string.Empty;
            this.lblCaixa__Nome.Label = this.selCaixa.Nome;
        }

        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search search = new CaixaUI_Search(start_filtro))
            {
                search.ShowDialog();

                // The dialog's selectedObject replaces the current caixa, and fillCaixa then
                // redraws the code and name.
                this.selCaixa = search.selectedObject;
                this.fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the search dialog, starting from whatever the user has typed.
            if (e.Key.Equals(Key.Down))
                this.callSearchCaixa(this.txtCaixa.DisplayText);
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            // The status bar is cleared first so an old error does not linger after a new caixa is
            // entered.
            this.bStatus.Content = string.Empty;
            // A typed code is looked up; empty text resets to a new Caixa, which clears the
            // selection.
            if (this.txtCaixa.DisplayText.isNotEmpty())
                this.selCaixa = BLL.CaixaBLL.get(this.txtCaixa.getIntValue());
            else
                this.selCaixa = new Caixa();

            this.fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCaixa(this.txtCaixa.DisplayText);
        }

        private void btnVisutalizar_Click(object sender, RoutedEventArgs e)
        {
            this.callVisualizar();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                this.gridControl.validSelectedRow();

                // Reads the display text of column 0 in the first selected row and parses it as a
                // Guid, so that column must show the entry's Ide; if parsing fails, the catch
                // shows the message.
                string ide = this.gridControl.GetCellDisplayText(int.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[0]).ToString();

                Financeiro_ContaUI_Link frmFinanceiroConta_Link = new Financeiro_ContaUI_Link(BLL.Financeiro_CaixaBLL.get(Guid.Parse(ide)));
                frmFinanceiroConta_Link.Show();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void imprimirMovimentoCixaSelecionado()
        {
            try
            {
                validForm();

                // Printing a single entry needs exactly one selected row, whose Ide is then loaded
                // and sent to the thermal ticket printer.
                gridControl.validSelectedUnicoRegistro();

                BLL.TicketBLL.printTermica_MovCaixaSelecionado(BLL.Financeiro_CaixaBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnImprimirSelecionado_Click(object sender, RoutedEventArgs e)
        {
            this.imprimirMovimentoCixaSelecionado();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.validForm();

                // The dates are read again here, so printing uses the current editor values even
                // if view was not clicked again.
                this.dataIN = App.getDateTimeEdit(txtDataIN.DisplayText);
                this.dataFN = App.getDateTimeEdit(txtDataFN.DisplayText);


                BLL.LogBLL.save(BLL.Tipo.Visualizar, "Imprimiu relatório de caixa da Filial " + Login.get.Filial.Codigo.ToString() + " Caixa " + this.selCaixa.Codigo.ToString() + " Data " + this.dataIN.ToShortDateString(), Tela.RelatorioCaixaDiario);

                // Movement mode prints that movement's report; otherwise the caixa and the date
                // range are passed.
                if (tratarCaixa_Mov)
                {
                    RelCaixaMovUIResult movReport = new RelCaixaMovUIResult(Login.get.copyFilial, selCaixa_Mov);
                    movReport.Show();
                }
                else
                {
                    RelCaixaMovUIResult movReport = new RelCaixaMovUIResult(Login.get.copyFilial, this.selCaixa, this.dataIN, this.dataFN);
                    movReport.Show();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // An empty Ide means the report is not a favorite, so exactly one of the two buttons
            // is visible.
            this.btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            removeFavorito();
        }

        private void salvaFavorito()
        {
            try
            {
                // A new record for the current user and this report is built and saved, and
                // fillFavorito then decides visibility from the Ide of that same object.
                FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
                relFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relFavorito.RelatorioId = MenuReportItem.FinanceiroCaixaDiario.Codigo;
                BLL.FuncionarioRelatorioFavoritoBLL.save(relFavorito);
                fillFavorito(relFavorito);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeFavorito()
        {
            try
            {
                // The stored favorite is reloaded to get its Ide for deletion, then a fresh object
                // is passed so fillFavorito shows the add button.
                relFavorito = BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroCaixaDiario.Codigo);
                BLL.FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

    }
}
