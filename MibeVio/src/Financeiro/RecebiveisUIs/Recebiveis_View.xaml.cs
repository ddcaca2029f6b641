/*
 * Lists receivables (Financeiro_Conta records) in a DevExpress grid and hosts the toolbar actions
 * around them: entry, edit, bulk maintenance, delete, advanced search, reports and navigation to
 * related registers. The constructor seeds the filter fields and configures the grid. callBuscar
 * copies the date, type and situation editors into those fields and then calls updateLinq, which
 * queries Financeiro_ContaBLL with every filter and rebinds the grid. The filter fields other than
 * the two lists are static, so all instances of this view share them, and each new instance resets
 * them. Every action catches its own exceptions and shows the message in the parent window's
 * result area.
 */
using Entity.Configs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using BLL;
using BLL.Configs;
using BLL.GridConfig;
using Entity;
using DevExpress.Data;
using MibeVio.Financeiro.MoedaUIs;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using MibeVio.Financeiro.RecebiveisUIs.FomaPagamentoUIs;
using Util.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs
    {
        public partial class Recebiveis_View : UserControl
        {
        #region [ Atributos ]

        /// <summary>
        /// Parent window. Its bResult and setResult show status and error text, and its
        /// documentFrame receives the views opened by the navigation buttons.
        /// </summary>
        private Principal winPai;
        /// <summary>
        /// Both lists start empty and are only filled by callBuscar from the checked combo items.
        /// updateLinq passes them as they stand.
        /// </summary>
        private List<string> listSituacao = new List<string>();
        private List<string> listTipo = new List<string>();

        /// <summary>
        /// Static, so every instance of this view shares these values. initializeWindow overwrites
        /// them, and the advanced search dialog replaces the client, branch, plan, boleto, card
        /// administrator and cash register values.
        /// </summary>
        private static DateTime dtmDataIN;
        private static DateTime dtmDataFN;
        private static string numBoleto;
        private static Guid ideCliente;
        private static int intFilial;
        private static int intPlano;
        private static int intAdmCartao;
        private static int intCaixa;

        /// <summary>
        /// Running totals for the custom grid summary. They are reset at each summary Start and
        /// read at Finalize.
        /// </summary>
        private decimal sum = 0;
        private decimal sumLiquido = 0;

        /// <summary>
        /// Grid layout settings for the RECEBIVEIS screen, loaded once and applied by
        /// configureGrid.
        /// </summary>
        private MovimentoConfig configFields;
        #endregion
        #region [ Construtor ]
        /// <summary>
        /// Construtor da classe UserControl, inicializando os atributos que serão utilizados para chamar o método de busca.
        /// </summary>
        public Recebiveis_View(Principal p)
            {
                // winPai must be assigned first, because the catch blocks reached from
                // initializeWindow, such as the one in configureGrid, write to it.
                winPai = p;
                initializeWindow();
            }
        private void initializeWindow()
            {
                //valida o usuário que está acessando o sistema caso tenha sido editado no banco de dados, verifica se o mesmo está logado e somente efetua a consulta após a verificação.
                App.valCurrentUserActive(Entity.Login.get.TipoSerial);

                // Builds the XAML controls; the date editors, cbTipo and gridControl used below
                // exist only after this call.
                InitializeComponent();

                //adiciona a data atual ao DateEdit para restringir a consulta.
                txtSearch_DataIN.EditValue = System.DateTime.Now.Date;
                txtSearch_DataFN.EditValue = System.DateTime.Now.Date;

                // The editors show today, but the query field starts one year back. callBuscar
                // replaces both dates from the editors before querying, so this one-year start
                // matters only if updateLinq runs before any search.
                dtmDataIN = DateTime.Now.Date.AddYears(-1);
                dtmDataFN = DateTime.Now.Date;

                // Preselects the third item of the type combo. The item itself is defined in the
                // XAML.
                cbTipo.SelectedIndex = 2;

                ideCliente = Guid.Empty;
                numBoleto = string.Empty;
                // The branch filter defaults to the logged-in user's branch. The plan, card
                // administrator and cash register filters start at zero.
                intFilial = Entity.Login.get.Filial.Codigo;
                intCaixa = intAdmCartao = intPlano = 0;

                gridControl.ShowLoadingPanel = false;

                // Loaded before configureGrid, which needs these settings to lay out the columns.
                configFields = MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.RECEBIVEIS);
                configureGrid();
            }
        #endregion
        #region [ Call Methods ]
        /// <summary>
        /// Opens the entry window non-modally with a new, empty Financeiro_Conta. The grid is not
        /// refreshed here.
        /// </summary>
        private void callLancamento()
            {
                try
                {
                    var frm = new Recebiveis_LancUI(new Financeiro_Conta(), false);
                    frm.Show();

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }

            }
        /// <summary>
        /// validSelectedRow requires exactly one selected row. The record is then reloaded from the
        /// database by its "Ide" key, not taken from the grid item, and opened non-modally.
        /// </summary>
        private void callEdit()
            {
                try
                {
                    validSelectedRow();

                    var frm = new Recebiveis_LancUI(Financeiro_ContaBLL.old_get(gridControl.getValueFromRow<Guid>(tableView1, "Ide")), false);
                    frm.Show();

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }

            }
        /// <summary>
        /// Clears the previous message first, so a successful search leaves the result area empty.
        /// Any failure leaves the grid bound to its previous data.
        /// </summary>
        private void callBuscar()
            {
                winPai.bResult.Content = string.Empty;

                try
                {
                    // Permission and bridge-mode checks run before the editors are read, so a
                    // denied user never changes the stored filters.
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarRecebiveis, Tipo.Acessar);
                    //verificar bloqueio pelo modo bridge
                    CommonBLL.verifBlockedByModoBridge();

                    // Both dates are parsed from the editors' display text, not from EditValue.
                    dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
                    dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText);
                    listTipo = cbTipo.getStringValues();
                    // An empty type or situation selection stops the search with a validation
                    // message shown through setResult.
                    if (!listTipo.Any()) throw new ExceptionFP("O tipo é obrigatório");
                    listSituacao = cbSituacao.getStringValues();
                    if (!listSituacao.Any()) throw new ExceptionFP("A situação é obrigatório");

                    // The net value column is shown only when the selected type descriptions
                    // include the card type's description. This works only if the combo values are
                    // those description strings.
                    if (listTipo.Contains(Financeiro_Conta.TIPO.CARTAO.toStringDescription()))
                        colValorLiquido.Visible = true;
                    else
                        colValorLiquido.Visible = false;

                    updateLinq();
                }
                catch (Exception ex)
                {
                    winPai.setResult(ex.getExceptionMessage());
                }
            }
        private void callManutencao()
            {
                try
                {
                    //verificar bloqueio pelo modo bridge
                    CommonBLL.verifBlockedByModoBridge();
                    // Passes every selected row, typed as Financeiro_Conta, to the modal
                    // maintenance dialog. The helper validates the selection before the dialog is
                    // built. This view is passed to the dialog as well.
                    var frm = new Recebiveis_ManutencaoUI(this, gridControl.getListSelectedItensAndValidateRows<Financeiro_Conta>(), Entity.Keys.TIPO.RECEBIMENTO);
                    frm.ShowDialog();

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }

            }
        /// <summary>
        /// Deletes the single selected receivable after confirmation. It needs bridge-mode
        /// clearance and the Excluir permission on Recebiveis_Lanc.
        /// </summary>
        private void callDelete()
            {
                try
                {
                    //verificar se a linha está selecionada
                    validSelectedRow();
                    //valida a permissão de editar
                    CommonBLL.valPermissao(Tela.Recebiveis_Lanc, Tipo.Excluir);

                    var IdReceber = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                    // The three display values default to empty. Each one is read only when the
                    // grid actually has a column bound to that field name.
                    var Vencimento = string.Empty;
                    var NomeFornecedor = string.Empty;
                    var Valor = string.Empty;

                    // Columns are checked by field name because the grid layout comes from
                    // configuration and may leave a column out.
                    if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Vencimento")))
                        Vencimento = gridControl.getValueFromRow<string>(tableView1, "Vencimento");

                    if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Cliente.Nome")))
                        NomeFornecedor = gridControl.getValueFromRow<string>(tableView1, "Cliente.Nome");

                    if (tableView1.Grid.Columns.Any(n => n.FieldName.Equals("Valor")))
                        Valor = gridControl.getValueFromRow<string>(tableView1, "Valor");

                    // The message joins only the parts that have values. With no "Cliente.Nome"
                    // column, for example, it reads "Data:  X - " then a space then "Valor:  Y".
                    // Pressing Cancel exits without deleting and without a message.
                    if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), (Vencimento.isEmpty() ? string.Empty : "Data:  " + Vencimento + " -") + " " +
                        (NomeFornecedor.isEmpty() ? string.Empty : "Fornecedor:  " + NomeFornecedor + " -") + " " +
                        (Valor.isEmpty() ? string.Empty : "Valor:  " + Valor),
                        "Tem certeza que deseja remover o item?",
                        MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                    {

                        // The delete runs before the log entry and the refresh. If del throws,
                        // nothing is logged, the grid is not refreshed and the error is shown.
                        Financeiro_ContaBLL.del(IdReceber);
                        //Log
                        LogBLL.save(Tipo.Excluir, Tela.Recebiveis_Lanc.logApagou($"Ide: {IdReceber} - Data: {Vencimento} - Cli/For: {NomeFornecedor} - Valor: {Valor}"), Tela.Recebiveis_Lanc);
                        updateLinq();

                        winPai.bResult.Content = "Recebível removido com sucesso";
                    }

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        /// <summary>
        /// Requires exactly one selected row. It throws distinct messages for zero rows and for
        /// more than one. On success it clears the result area.
        /// </summary>
        private void validSelectedRow()
            {
                CommonBLL.verifBlockedByModoBridge();

                if (tableView1.Grid.GetSelectedRowHandles().Length.isZero())
                    throw new Exception("Selecione um registro.");
                else if (tableView1.Grid.GetSelectedRowHandles().Length > 1)
                    throw new Exception("Selecione apenas um registro");

                winPai.setResult(string.Empty);
            }
        /// <summary>
        /// Same as validSelectedRow, but accepts any selection of one or more rows.
        /// </summary>
        private void validSelectedRowManutencao()
            {
                CommonBLL.verifBlockedByModoBridge();

                if (tableView1.Grid.GetSelectedRowHandles().Length.isZero())
                    throw new Exception("Selecione ao menos um registro");

                winPai.setResult(string.Empty);
            }
        #endregion
        #region [ Events ]
        /// <summary>
        /// The footer totals depend on the selection rather than on the data, so they are
        /// recomputed whenever the selection changes.
        /// </summary>
        private void TableView1_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
            {
                gridControl.UpdateTotalSummary();
            }
        /// <summary>
        /// Footer totals cover only the selected rows. All the work happens at Finalize. For
        /// "Vencimento" the total is the count of selected rows, and for "Valor" and "ValorLiquido"
        /// it is the sum of that column over the selected rows. Example: two selected rows with
        /// Valor 100 and 50 give a Valor total of 150 and a Vencimento total of 2.
        /// </summary>
        private void GridControl_CustomSummary(object sender, CustomSummaryEventArgs e)
            {
                if (e.IsTotalSummary)
                {
                    // Start resets both accumulators at the beginning of each summary pass, so
                    // totals from the previous selection do not carry over.
                    if (e.SummaryProcess == CustomSummaryProcess.Start)
                        sum = sumLiquido = 0;
                    else if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                    {
                        if (((GridSummaryItem)e.Item).FieldName.Equals("Vencimento"))
                            e.TotalValue = tableView1.Grid.GetSelectedRowHandles().Length;

                        else if (((GridSummaryItem)e.Item).FieldName.Equals("Valor"))
                        {
                            tableView1.Grid.GetSelectedRowHandles().ToList().ForEach(x =>
                            {
                                // The unboxing cast requires each cell in the column to hold a
                                // decimal.
                                sum += (decimal)tableView1.Grid.GetCellValue(x, ((GridSummaryItem)e.Item).FieldName);
                            });

                            e.TotalValue = sum;
                        }
                        else if (((GridSummaryItem)e.Item).FieldName.Equals("ValorLiquido"))
                        {
                            tableView1.Grid.GetSelectedRowHandles().ToList().ForEach(x =>
                            {
                                sumLiquido += (decimal)tableView1.Grid.GetCellValue(x, ((GridSummaryItem)e.Item).FieldName);
                            });

                            e.TotalValue = sumLiquido;
                        }
                    }
                }
            }
        /// <summary>
        /// Public, so code outside this view can refresh the grid with the current filter fields.
        /// Each call replaces ItemsSource entirely. On failure the message is shown and the
        /// previous source stays bound.
        /// </summary>
        public void updateLinq()
            {
                try
                {
                    gridControl.ItemsSource = Financeiro_ContaBLL.listRecebiveisByTipo(dtmDataIN, dtmDataFN, listTipo, ideCliente, intFilial, listSituacao, intPlano, numBoleto, intAdmCartao, intCaixa);

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        /// <summary>
        /// A double-click behaves like the Editar button and opens the row in the entry window.
        /// </summary>
        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
            {
                callEdit();
            }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
            {
                callBuscar();
            }
        private void biLancamento_ItemClick(object sender, ItemClickEventArgs e)
            {
                callLancamento();
            }
        private void biManutenção_ItemClick(object sender, ItemClickEventArgs e)
            {
                callManutencao();
            }
        private void biEditar_ItemClick(object sender, ItemClickEventArgs e)
            {
                callEdit();
            }
        private void biBuscaAvancada_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    // The dialog starts from the current advanced filters. When it is confirmed,
                    // whatever its selectors hold is copied back and a new search runs.
                    using (var frm = new Recebiveis_SuperBuscaUI(ideCliente, intFilial, intPlano, numBoleto, intAdmCartao, intCaixa))
                    {
                        if (frm.ShowDialog() != true)
                            return;

                        ideCliente = frm.selCliente.Ide;
                        intFilial = frm.selFilial.Codigo;
                        intAdmCartao = frm.selAdminCartao.Codigo;
                        intCaixa = frm.selCaixa.Codigo;
                        numBoleto = frm.txtBoleto.Text;
                        intPlano = frm.selPlano_Conta.Codigo;

                        // callBuscar also re-reads the dates, types and situations from the
                        // editors. Its validation can therefore still reject the search after the
                        // advanced filters have been stored.
                        callBuscar();
                    }
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biManutencaoRapido_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    // In bridge mode the quick installment window opens modally, owned by the
                    // parent. Otherwise it opens non-modally.
                    var frm = new Recebiveis_CarneRapidoUI(Entity.Keys.TIPO.RECEBIMENTO);
                    if (Entity.Login.get.ModoBridge)
                    {
                        frm.Owner = winPai;
                        frm.ShowDialog();
                    }
                    else
                        frm.Show();

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }

            }
        private void biOrigem_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    // Requires exactly one selected row. The record is reloaded by "Ide" and shown
                    // modally in the link window, which the using block disposes after it closes.
                    validSelectedRow();
                    using (var frm = new Financeiro_ContaUI_Link(Financeiro_ContaBLL.old_get(gridControl.getValueFromRow<Guid>(tableView1, "Ide")),
                            Entity.Keys.TIPO.RECEBIMENTO))
                        frm.ShowDialog();

                }
                catch (Exception ex)
                {
                    winPai.setResult(ex.getExceptionMessage());
                }

            }
        private void biAdminCartao_ItemClick(object sender, ItemClickEventArgs e)
            {
                // Each navigation button builds a new view and replaces the frame's content with
                // it.
                this.winPai.documentFrame.Navigate(new AdministradoraCartao_View(winPai));
            }
        private void biBancos_ItemClick(object sender, ItemClickEventArgs e)
            {
                winPai.documentFrame.Navigate(new Banco_View(winPai, true));
            }
        private void biRelatoriosPago_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    // Report windows open non-modally, so several can be open together.
                    var frm = new Relatorios.RecebiveisPagosUIs.RecebivelPagoRelatorioUI();
                    frm.Show();
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
            {
                callDelete();
            }
        private void biPlanoContas1_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    winPai.documentFrame.Navigate(new PlanoConta1View(winPai, true));
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biMoeda_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    winPai.documentFrame.Navigate(new MoedaView(winPai, true));
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
            {
                callOpenConfiguracao();
            }
        /// <summary>
        /// Public, so callers outside this view can open the search configuration dialog. It is
        /// modal and owned by the parent window.
        /// </summary>
        public void callOpenConfiguracao()
            {
                try
                {
                    RecebiveisUISearchConfig frm = new RecebiveisUISearchConfig
                        {
                            Owner = winPai
                        };
                    frm.ShowDialog();
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biMoedaCotacao_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    // The quotation view is told it was opened from receivables.
                    winPai.documentFrame.Navigate(new MoedaCotacaoView(winPai, Entity.MoedaCotacao.ORIGEM.RECEBIVEIS));
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biPlanoContas2_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    winPai.documentFrame.Navigate(new PlanoConta2View(winPai, true));
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biPlanoContas3_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    winPai.documentFrame.Navigate(new PlanoConta3View(winPai, true));
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void bbiAnalFinanc_ItemClick(object sender, ItemClickEventArgs e)
            {
                try
                {
                    var frm = new Relatorios.AnaliseFinanceiraUIs.RelAnaliseFinanceiraUI();
                    frm.Show();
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
                    var frm = new Relatorios.RecebiveisUIs.RecebivelAbertoRelatorioUI();
                    frm.Show();
                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }
        private void biFormaPgto_ItemClick(object sender, ItemClickEventArgs e)
            {
                this.winPai.documentFrame.Navigate(new FormaPagamentoView(this.winPai));
            }
        #endregion
        #region [ Grid Configurations ]

        /// <summary>
        /// Applies the loaded configuration to the grid's columns. A failure is only reported in
        /// the result area, and the view stays usable with its default XAML layout.
        /// </summary>
        private void configureGrid()
            {
                try
                {
                    GridRecebiveisConfigBLL.configureGrid(configFields, gridControl);

                }
                catch (Exception ex)
                {
                    winPai.bResult.Content = ex.getExceptionMessage();
                }
            }

        #endregion
    }
}
