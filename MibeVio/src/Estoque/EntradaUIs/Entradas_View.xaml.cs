/*
 * Lists stock entry movements of type "E" in a DevExpress grid, filtered by a date range, a
 * sequence number and advanced-search criteria kept in private fields. callBuscar copies the date
 * and sequence editors into those fields and then assigns a new LinqInstantFeedbackSource, whose
 * GetQueryable handler builds the query from the fields when the grid asks for data, so the fields
 * must be set before the source is assigned. Toolbar and menu handlers open edit, report, label
 * and other windows, and the ones that act on a row read its "Ide" from the grid selection.
 * Exceptions are caught in each handler and shown in the parent window's result area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using MibeVio.Estoque.EntradaUIs.PedidoUIs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Estoque.EntradaUIs;
using DevExpress.Xpf.Bars;
using MibeVio.Estoque.ProdutoUIs;
using DevExpress.Xpf.Printing;
using MibeVio.Estoque.Relatorios.EntradasUIs;
using Entity;

namespace MibeVio.Estoque.EntradaUIs
{
    /// <summary>
    /// Interaction logic for Entradas_View.xaml
    /// </summary>
    public partial class Entradas_View : UserControl
    {
        //<Filtros>
        public string ENTRADA;
        private Entity.Movimento.TIPO_BUSCA_MOVIMENTO efetivacao = Entity.Movimento.TIPO_BUSCA_MOVIMENTO.Todos;

        /// <summary>
        /// Movement status filter, replaced by the advanced search dialog through an int-to-enum
        /// cast.
        /// </summary>
        private Entity.Movimento.SITUACAO_MOVIMENTO situacao = Entity.Movimento.SITUACAO_MOVIMENTO.Todos;

        /// <summary>
        /// Parent window; its result area shows every error and status message from this control.
        /// </summary>
        private Principal winPai;

        /// <summary>
        /// Start of the date range, always taken at midnight of the chosen day.
        /// </summary>
        private DateTime dtmDataIN;
        /// <summary>
        /// End of the date range, kept at the last second of the chosen day: a final date of the
        /// 10th gives 10th 00:00 + 1 day - 1 s = 10th 23:59:59, so the whole day is included.
        /// </summary>
        private DateTime dtmDataFN;
        private int intSequencia;
        private int operacaoCodigo;
        private int intNotaInicial;
        private int intNotaFinal;
        /// <summary>
        /// Supplier note range; not set in the constructor, so it stays 0 until the advanced search
        /// fills it.
        /// </summary>
        private int notaFornecedorIni;
        private int notaFornecedorFin;
        private Guid ideCliente;
        private Guid ideFuncionario;


        /// <summary>
        /// Filter on a single movement identifier; Guid.Empty by default.
        /// </summary>
        private Guid ide;
        //</Filtros>

        public Entradas_View(Principal p)
        {
            InitializeComponent();

            // Movement type code handed to listAll so that only entries are listed.
            ENTRADA = 'E'.ToString();
            winPai = p;

            txtSearch_DataIN.EditValue = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = DateTime.Now.Date;
            // Fields are set directly to match the editors, so a grid query before any search uses
            // today's range.
            dtmDataIN = DateTime.Now.Date;
            dtmDataFN = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            intSequencia = operacaoCodigo = 0;
            intNotaInicial = intNotaFinal = 0;

            ideCliente = ideFuncionario = ide = Guid.Empty;

            // No data source is assigned yet, so the loading panel starts hidden.
            gridControl.ShowLoadingPanel = false;
        }

        /// <summary>
        /// Builds the grid's query on demand from the current filter fields; the context created
        /// here goes in e.Tag so that linq_DismissQueryable can dispose it.
        /// </summary>
        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {

            Entity.ormDataContext ctx = new Entity.ormDataContext();
            // Only the filters held in fields vary; the other criteria are fixed values, and
            // results are limited to the logged-in user's branch code.
            e.QueryableSource = BLL.MovimentoBLL.listAll(dtmDataIN, dtmDataFN, ENTRADA, efetivacao, Entity.Login.get.Filial.Codigo, ideCliente, intSequencia, intNotaInicial, operacaoCodigo, ide, true, 0, intNotaFinal, notaFornecedorIni, notaFornecedorFin, Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.Todos, null, Guid.Empty, null, 0, 0, Guid.Empty, Guid.Empty, Guid.Empty, ideFuncionario, false, situacao);
            e.Tag = ctx;
        }

        /// <summary>
        /// Releases the context stored by linq_GetQueryable; the cast throws if Tag holds anything
        /// else.
        /// </summary>
        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((Entity.ormDataContext)e.Tag).Dispose();
        }

        /// <summary>
        /// Throws unless exactly one row is selected, so both zero and several selected rows are
        /// rejected; callers catch the exception and show its message.
        /// </summary>
        private void validSelectedRow()
        {
            if (gridControl.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                EntradaUI ui = new EntradaUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                // Takes the first selected row handle (converted through its string form to int)
                // and reads the display text of its Ide column; Guid.Parse below throws if that
                // text is not a GUID, which the catch reports.
                String strIde = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns["Ide"]).ToString();

                EntradaUI ui = new EntradaUI(BLL.MovimentoBLL.get(Guid.Parse(strIde)));
                ui.Show();
                // The flag is cleared only after the window has been shown.
                ui.blnAlterado = false;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Opens the purchase order report for the selected movement; distribuicao is false for the
        /// order report and true for the distribution report.
        /// </summary>
        private void callVisualizaReport(bool distribuicao)
        {
            try
            {
                validSelectedRow();

                String strIde = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns["Ide"]).ToString();

                Entity.Movimento m = BLL.MovimentoBLL.get(Guid.Parse(strIde));
                // The operation type is compared with the description string of Pedido_de_Compra,
                // so any other operation is rejected with a message.
                if (!m.Operacao.Tipo.Equals(Util.Extensions.EnumExtension.toStringDescription(Entity.Operacao.TIPO.Pedido_de_Compra)))
                    throw new Util.Exceptions.ExceptionFP("O movimento selecionado não é um pedido de compra");

                EstoqueRelUIResult ui = new EstoqueRelUIResult(m, distribuicao);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// Runs when the grid finishes loading; it hides the panel and either reports that nothing
        /// was found or clears the previous message.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
            if (gridControl.VisibleRowCount == 0)
                winPai.setResult("Nenhum registro localizado");
            else
                winPai.setResult(String.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the note range here means a plain search drops the note filters from the
            // advanced search while keeping its other filters, such as customer and employee.
            intNotaInicial = intNotaFinal = 0;
            callBuscar();
        }

        private void callBuscar()
        {
            try
            {
                // Throws when the user is denied viewing entries, which stops the search before
                // the grid is touched.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarEntradas, BLL.Tipo.Estoque);

                dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
                // Same end-of-day adjustment as in the constructor.
                dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText).AddDays(1).AddSeconds(-1);
                intSequencia = txtSearch_Seq.getIntValue();

                gridControl.ShowLoadingPanel = true;

                // A new source is built on each search, so the grid queries again using the fields
                // just updated; Ide is the row key.
                DevExpress.Data.Linq.LinqInstantFeedbackSource us = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                us.KeyExpression = "Ide";
                us.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable); ;
                us.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable); ;
                gridControl.ItemsSource = us;
            }


            catch (Exception ex)
            {
                string strResult = ex.getExceptionMessage();
                // An error whose message contains "pequeno para Int32" is reported as an invalid
                // sequence; every other message is shown as is.
                if (strResult.Contains("pequeno para Int32"))
                    winPai.setResult("Sequência inválida");
                else
                    winPai.setResult(ex.getExceptionMessage());
            }
        }

        private void biReajusteSchedule_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ProdutoUI_ReajusteSchedule ui = new ProdutoUI_ReajusteSchedule();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void biEtiqueta_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                GerenciarEtiquetasUI ui = new GerenciarEtiquetasUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Collects the Ides of the selected rows (the helper also validates the selection), loads
        /// their movements behind a splash screen and opens the label dialog modally.
        /// </summary>
        private void callPrintEtiquetas()
        {

            try
            {
                var lstIde = Entity.Extensions.getListIdesFromSelectedItemsAndValidateRow(gridControl);

                App.setSplashScreen("Carregando movimentos para impressão de etiquetas: ", true);
                List<Entity.Movimento> lst = BLL.MovimentoBLL.listMovimentosToEtiquetaEntrega(lstIde);
                App.hideSplashScreen();

                SaidaUIEtiquetaEntrega ctrl = new SaidaUIEtiquetaEntrega(lst, winPai);
                ctrl.ShowDialog();

            }
            catch (Exception ex)
            {
                // The splash is also hidden here, so it does not stay open when loading fails.
                App.hideSplashScreen();
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void btnEtiqueta_Click(object sender, ItemClickEventArgs e)
        {
            callPrintEtiquetas();
        }

        /// <summary>
        /// F6 anywhere in the control prints labels, the same as the toolbar button.
        /// </summary>
        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F6))
                callPrintEtiquetas();
        }

        private void biRelatorios_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                RelEntradasUI ui = new RelEntradasUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }


        /// <summary>
        /// Purchase order report without distribution.
        /// </summary>
        private void biRelatorioPedido_ItemClick(object sender, ItemClickEventArgs e)
        {
            callVisualizaReport(false);
        }

        /// <summary>
        /// Purchase order report with distribution.
        /// </summary>
        private void biRelatorioDistribuicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            callVisualizaReport(true);
        }

        private void biPedidoCompra_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                PedidoUI ui = new PedidoUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void biManifestoDestinatario_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                EntradaUIManifestoDestinatario ui = new EntradaUIManifestoDestinatario();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Opens the advanced search seeded with the current filters, then copies every filter back
        /// and searches.
        /// </summary>
        private void biBuscaAvancada_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (var ui = new EntradaUI_SuperBusca(
                    ideCliente,
                    ideFuncionario,
                    ide,
                    operacaoCodigo,
                    intNotaInicial,
                    intNotaFinal,
                    notaFornecedorIni,
                    notaFornecedorFin,
                    situacao))
                {
                    // Values are read back after the dialog closes, without checking how it was
                    // closed.
                    ui.ShowDialog();
                    ideCliente = ui.selCliente.Ide;
                    ideFuncionario = ui.selFuncionario.Ide;
                    ide = ui.txtIde.getGuidValue();
                    operacaoCodigo = ui.selOperacao.Codigo;
                    intNotaInicial = ui.txtNotaInicial.getIntValue();
                    intNotaFinal = ui.txtNotaFinal.getIntValue();
                    notaFornecedorIni = ui.txtNotaFornecedorInicial.getIntValue();
                    notaFornecedorFin = ui.txtNotaFornecedorFinal.getIntValue();
                    // The combo's integer value is cast directly to the status enum.
                    situacao = (Entity.Movimento.SITUACAO_MOVIMENTO)ui.cbSituacao.getIntValue();
                    // Unlike btnBuscar_Click, this path keeps the note ranges the dialog just set.
                    callBuscar();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void biConferencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The helper validates the selection and returns the selected row's Ide; this
                // local hides the ide field.
                Guid ide = Entity.Extensions.getIdeFromSelectedItemAndValidateRow(gridControl, "Ide");
                EntradaUIConferencia ui = new EntradaUIConferencia(winPai, ide);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }
    }
}
