/*
 * Lists payable financial entries (PAGAR) for the logged-in branch in a DevExpress grid, and hosts
 * toolbar handlers that open entry, maintenance, report and generation windows or send the parent
 * window's frame to related registry screens. Search state lives in fields: the period and
 * situations come from the toolbar editors, and the remaining filters come from the
 * advanced-search dialog, which reads the current values and writes them back. fillGrid passes all
 * of these to Financeiro_ContaBLL.listAllFinanceiro. Nearly every handler catches exceptions and
 * shows the message in the parent window's status area. Grid totals are computed from the selected
 * rows only and are recalculated whenever the selection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BLL;
using BLL.Configs;
using BLL.GridConfig;
using System.Windows.Input;
using System.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Util;
using System.Collections.ObjectModel;
using Util.Exceptions;
using Entity;
using Entity.Configs;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    public partial class ContaPagar_View : UserControl
    {
        /// <summary>
        /// Parent window, used for its status area (bResult, setResult) and for documentFrame
        /// navigation; it must be set before configureGrid runs, because that method reports errors
        /// through it.
        /// </summary>
        private Principal winPai;
        /// <summary>
        /// The constructor starts the period one year back, but fillGrid and callBuscar overwrite
        /// both bounds from the editor text before any query, so the search period is whatever the
        /// date editors show (today by default).
        /// </summary>
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        /// <summary>
        /// Emission and entry date filters start at Tool.getDefaultDateTime() and change only
        /// through the advanced search.
        /// </summary>
        private DateTime emissao;
        private DateTime entrada;
        /// <summary>
        /// Guid.Empty until the advanced search returns a selected client.
        /// </summary>
        private Guid ideCliente;
        /// <summary>
        /// Starts as the login's branch code and is replaced by the advanced search; fillGrid
        /// itself passes Login.get.Filial.Codigo, so this field only travels to and from the
        /// advanced-search dialog.
        /// </summary>
        private int filial;
        /// <summary>
        /// These numeric filters all start at zero and are set only by the advanced search.
        /// </summary>
        private int plano;
        private int controle;
        private int cfop;
        private int nota;
        private int fatura;
        private int caixa;

        /// <summary>
        /// Situation values selected in cbSituacao; fillGrid refuses to query when this list is
        /// empty.
        /// </summary>
        private List<string> strSituacao = new List<string>();

        /// <summary>
        /// Returns the same instance held in the readonly field below, so callers can observe it
        /// but cannot replace it.
        /// </summary>
        public ObservableCollection<Entity.Financeiro_Conta> Selection => selection;
        /// <summary>
        /// Starts as an empty CentroCusto, is replaced by the advanced-search result, and is passed
        /// as the last positional argument of listAllFinanceiro.
        /// </summary>
        private CentroCusto centroCusto = new CentroCusto();

        /// <summary>
        /// Column configuration for the payable window, loaded once in the constructor and applied
        /// by configureGrid.
        /// </summary>
        private MovimentoConfig configFields;

        private readonly ObservableCollection<Entity.Financeiro_Conta> selection = new ObservableCollection<Entity.Financeiro_Conta>();


        /// <summary>
        /// Running total shared across the phases of GridControl_CustomSummary; it is reset at
        /// Start and read at Finalize.
        /// </summary>
        private decimal sum = 0;

        /// <summary>
        /// Order matters: InitializeComponent creates the editors and grid before they are touched,
        /// and configFields must be loaded before configureGrid applies it. The grid is not filled
        /// here; the first query waits for a search action.
        /// </summary>
        public ContaPagar_View(Principal p)
        {
            App.valCurrentUserActive();
            InitializeComponent();

            this.winPai = p;
            txtSearch_DataIN.EditValue = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = DateTime.Now.Date;

            this.dtmDataIN = DateTime.Now.Date.AddYears(-1);
            this.dtmDataFN = DateTime.Now.Date;

            this.ideCliente = Guid.Empty;
            filial = Entity.Login.get.Filial.Codigo;
            plano = cfop = nota = fatura = caixa = controle = 0;
            emissao = entrada = Tool.getDefaultDateTime();

            configFields = MovimentoConfigBLL.get(Entity.Configs.MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.CONTA_PAGAR);

            configureGrid();
        }

        /// <summary>
        /// Requires exactly one selected row and throws a message otherwise; callers catch the
        /// exception and display it. On success, any previous status message is cleared.
        /// </summary>
        private void validSelectedRow()
        {
            CommonBLL.verifBlockedByModoBridge();
            if (tableView1.Grid.GetSelectedRowHandles().Length.isZero()) throw new Exception("Selecione um registro.");
            else if (tableView1.Grid.GetSelectedRowHandles().Length > 1) throw new Exception("Selecione apenas um registro");
            else winPai.setResult(string.Empty);
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();
                // Reloads the entity from the data layer by its Ide instead of using the grid row
                // object, so the edit window receives the stored state.
                Entity.Financeiro_Conta item = Financeiro_ContaBLL.get(gridControl.getGuidValueFromSelectedItem("Ide"));

                // Non-modal window; this method returns immediately and does not refresh the grid
                // afterwards.
                ContaPagar_LancUI sender = new ContaPagar_LancUI(item, false);
                sender.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        /// <summary>
        /// Double-click follows the same path as the Edit toolbar button.
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }
        /// <summary>
        /// Throws instead of displaying errors (the catch only rethrows), so every caller must
        /// handle exceptions: btnBuscar_Click and biDelete_ItemClick write to bResult, and
        /// callBuscar uses setResult.
        /// </summary>
        public void fillGrid()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarContasPagar, Tipo.consulta);
                CommonBLL.verifBlockedByModoBridge();

                // Both bounds are re-read on every call, so the query always uses the current
                // editor text.
                dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
                dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText);
                strSituacao = cbSituacao.getStringValues();

                // An empty situation selection stops the query before any data access.
                if (!strSituacao.Any()) throw new ExceptionFP("A situação é obrigatório");

                // The branch comes from the current login rather than from the filial field; the
                // type is fixed to the description string of TIPO.AVENCER.
                gridControl.ItemsSource = Financeiro_ContaBLL.listAllFinanceiro(
                    filial: Entity.Login.get.Filial.Codigo, 
                    periodo: new Util.Collections.DateRange(dtmDataIN, dtmDataFN), 
                    pagarReceber: Entity.Financeiro_Conta.PAGAR_RECEBER.PAGAR,
                    situacao: strSituacao, 
                    cliente: ideCliente, 
                    tipo: Financeiro_Conta.TIPO.AVENCER.toStringDescription(), 
                    emissao: emissao, 
                    entrada: entrada, 
                    cfop: cfop, 
                    nota: nota, 
                    fatura: fatura, 
                    plano: plano, 
                    controle: controle, 
                    caixa: caixa, 
                    centroCusto);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                fillGrid();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biLancamento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // A new, empty entity opens the entry window in creation mode through the same
                // constructor that editing uses.
                Financeiro_Conta item = new Financeiro_Conta();
                ContaPagar_LancUI popup = new ContaPagar_LancUI(item, false);
                popup.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biManutenção_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callManutencao();
        }
        /// <summary>
        /// Accepts any number of selected rows above zero; a single row passes here but would fail
        /// validSelectedRow.
        /// </summary>
        private void validSelectedRowManutencao()
        {
            CommonBLL.verifBlockedByModoBridge();
            if (tableView1.Grid.GetSelectedRowHandles().Length.isZero()) throw new Exception("Selecione ao menos um registro");
            else winPai.setResult(string.Empty);
        }
        private void callManutencao()
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                // Validation of the selected rows is done by getListSelectedItensAndValidateRows;
                // this view is passed along with the list of selected entities.
                ContaPagar_ManutencaoUI t = new ContaPagar_ManutencaoUI(this, this.gridControl.getListSelectedItensAndValidateRows<Entity.Financeiro_Conta>());
                t.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biEditar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }
        private void biRelatoriosPago_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Relatorios.ContasPagasUIs.ContaPagasRelUI x = new Relatorios.ContasPagasUIs.ContaPagasRelUI();
                x.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // validSelectedRow guarantees exactly one row, so index 0 of the selected handles
                // below is that row.
                validSelectedRow();
                CommonBLL.valPermissao(Entity.Tela.Conta_Pagar, Tipo.exclusão);

                string vencimento = string.Empty;
                string fornecedor = string.Empty;
                string valor = string.Empty;
                string Ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();

                // Date, supplier and value are read only when the configured grid contains those
                // columns; otherwise they stay empty and are dropped from the prompt.
                if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Vencimento"))) vencimento = gridControl.getValueFromRow<string>(tableView1, "Vencimento");
                if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Cliente.Nome"))) fornecedor  = gridControl.getValueFromRow<string>(tableView1, "Cliente.Nome");
                if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Valor"))) valor = gridControl.getValueFromRow<string>(tableView1, "Valor");


                // Each part is added only when non-empty. For example, with only Valor "150,00"
                // present, the prompt text is "  Valor:  150,00", because the two separating
                // spaces are always added.
                if (WinUIMessageBox.Show(Window.GetWindow(this), (vencimento.isEmpty() ? string.Empty : "Data:  " + vencimento + " -") + " " + (fornecedor.isEmpty() ? string.Empty : "Fornecedor:  " + fornecedor + " -") + " " + (valor.isEmpty() ? string.Empty : "Valor:  " + valor), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // The delete and the log entry happen only after OK. If the refresh that
                    // follows throws, the catch shows that error instead of the success message,
                    // even though the record is already deleted.
                    Financeiro_ContaBLL.del(Ide.toGuid());
                    LogBLL.save(Tipo.exclusão, Tela.Conta_Pagar.logApagou("Ide: " + Ide + " - Data: " + vencimento + " - Fornecedor: " + fornecedor + " - Valor: " + valor), Tela.Conta_Pagar);
                    
                    fillGrid();
                    winPai.bResult.Content = "Registro removido com sucesso";
                }
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biCentroCusto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CentroCustoUIs.CentroCustoView popup = new CentroCustoUIs.CentroCustoView(winPai);
                // These navigation handlers replace the content of the parent's document frame
                // instead of opening a separate window.
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biPlanoContas1_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                PlanoConta1View popup = new PlanoConta1View(winPai, false);
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biPlanoContas2_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                PlanoConta2View popup = new PlanoConta2View(winPai, false);
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biPlanoContas3_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                PlanoConta3View popup = new PlanoConta3View(winPai, false);
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void bbiAnalFinanc_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Relatorios.AnaliseFinanceiraUIs.RelAnaliseFinanceiraUI x = new Relatorios.AnaliseFinanceiraUIs.RelAnaliseFinanceiraUI();
                x.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        /// <summary>
        /// Totals depend on which rows are selected, so every selection change forces the custom
        /// summary to run again.
        /// </summary>
        private void TableView1_SelectionChanged(object sender, DevExpress.Xpf.Grid.GridSelectionChangedEventArgs e)
        {
            this.gridControl.UpdateTotalSummary();
        }
        private void biConfigurar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callOpenConfiguracao();
        }
        public void callOpenConfiguracao()
        {
            try
            {
                // Opened as a modal dialog owned by the parent window; ShowDialog blocks until the
                // dialog closes.
                ContaPagarUISearchConfig x = new ContaPagarUISearchConfig
                {
                    Owner = winPai,
                };
                x.ShowDialog();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }

        /// <summary>
        /// Only the Start and Finalize phases are handled, so values come from the selection rather
        /// than from all rows. Vencimento shows the count of selected rows, and Valor shows the sum
        /// of their values; for example, selected values of 100 and 50.5 give 150.5.
        /// </summary>
        private void GridControl_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if(e.IsTotalSummary)
            {
                // Resetting here keeps a previous pass's total from carrying into the next one.
                if (e.SummaryProcess.Equals(DevExpress.Data.CustomSummaryProcess.Start)) sum = 0;
                else if (e.SummaryProcess.Equals(DevExpress.Data.CustomSummaryProcess.Finalize))
                {
                    if (((GridSummaryItem)e.Item).FieldName.Equals("Vencimento")) e.TotalValue = tableView1.Grid.GetSelectedRowHandles().Length;

                    else if (((GridSummaryItem)e.Item).FieldName.Equals("Valor"))
                    {
                        tableView1.Grid.GetSelectedRowHandles().ToList().ForEach(x =>
                        {
                            // The cell value is unboxed directly to decimal, so the Valor column
                            // must hold decimal values for this cast to succeed.
                            sum += (decimal)tableView1.Grid.GetCellValue(x, ((GridSummaryItem)e.Item).FieldName);
                        });

                        e.TotalValue = sum;
                    }
                }   
            }
        }

        private void biRelatorios_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Relatorios.ContaPagarUIs.ContaPagarRelUI x = new Relatorios.ContaPagarUIs.ContaPagarRelUI();
                x.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        private void biGerarContas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callGerar();
        }
        private void callGerar()
        {
            try
            {
                // Opened non-modally; the grid is not refreshed when it closes.
                ContaPagarGerarLancUI t = new ContaPagarGerarLancUI
                {
                };
                t.Show();
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }

        private void biMoeda_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                MoedaUIs.MoedaView popup = new MoedaUIs.MoedaView(winPai, false);
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }

        private void BiMoedaCotacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The quotation screen is opened with the accounts-payable origin.
                MoedaUIs.MoedaCotacaoView popup = new MoedaUIs.MoedaCotacaoView(winPai, Entity.MoedaCotacao.ORIGEM.CONTAS_PAGAR);
                winPai.documentFrame.Navigate(popup);
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
        /// <summary>
        /// Clears the status area first, so after a successful search it stays empty, and any
        /// failure is reported through setResult. fillGrid reads the same editors again.
        /// </summary>
        private void callBuscar()
        {
            winPai.bResult.Content = string.Empty;
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
                dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText);
                strSituacao = cbSituacao.getStringValues();

                fillGrid();
            }
            catch (Exception e1)
            {
                winPai.setResult(e1.getExceptionMessage());
            }
        }

        private void biBuscaAvancada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The dialog receives the current filters as its initial values; the using block
                // disposes it after the values are copied out.
                using(ContaPagar_SuperBuscaUI windowSuperBusca = new ContaPagar_SuperBuscaUI(ideCliente, caixa, cfop, filial, nota, fatura, emissao, entrada, plano, controle, centroCusto))
                {
                    windowSuperBusca.ShowDialog();

                    // Every filter is read back after the dialog closes, whatever button closed
                    // it, and then a new search runs with them.
                    ideCliente = windowSuperBusca.selCliente.Ide;
                    filial = windowSuperBusca.selFilial.Codigo;
                    plano = windowSuperBusca.selPlano_Conta.Codigo;
                    controle = windowSuperBusca.selControle;
                    caixa = windowSuperBusca.selCaixa.Codigo;
                    cfop = windowSuperBusca.selCfop.Codigo;
                    emissao = windowSuperBusca.selEmissao;
                    nota = windowSuperBusca.selNota;
                    fatura = windowSuperBusca.selFatura;
                    entrada = windowSuperBusca.selEntrada;
                    centroCusto = windowSuperBusca.selCentroCusto;

                    callBuscar();
                }
            }
            catch (Exception e1)
            {
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }

        private void biOrigem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();

                // The row's Ide is read as a Guid, and the entity is loaded through old_get for
                // the modal link window.
                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                using (Financeiro_ContaUI_Link windowExplodir = new Financeiro_ContaUI_Link(Financeiro_ContaBLL.old_get(ide)))
                {
                    windowExplodir.ShowDialog();
                }
            }
            catch (Exception e1)
            {
                winPai.setResult(e1.getExceptionMessage());
            }
        }

        private void configureGrid()
        {
            try
            {
                // Applies the saved column configuration; a failure leaves the grid in its default
                // layout and only shows the message.
                GridContaPagarConfigBLL.configureGrid(configFields, gridControl);
            }
            catch (Exception e1)
            {
               
                winPai.bResult.Content = e1.getExceptionMessage();
            }
        }
    }
}
