using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Financeiro.Relatorios.CaixasUIs;
using System;
using System.Data;
using System.Windows;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Interação lógica para Caixa_ConsultaUI.xaml
    /// </summary>
    public partial class Caixa_ConsultaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region[ Variáveis ]
        /// <summary>
        /// Current criteria read by Linq_GetQueryable; they are written only by updateLinq.
        /// </summary>
        public Boolean
            srchCxAberto = false,
            srchCxFechado = false;
        /// <summary>
        /// sb* values are the advanced-search dialog's last result; srch* values are what the grid
        /// is currently filtered by. 1900-01-01 is the value the search dialog treats as no date.
        /// </summary>
        public DateTime
            sbDtIni = new DateTime(1900, 1, 1),
                srchDtIni = new DateTime(1900, 1, 1),
            sbDtFim = new DateTime(1900, 1, 1),
                srchDtFim = new DateTime(1900, 1, 1);
        public Int32
            sbCaixa = 0, caixa = 0;
        public Funcionario
            sbFunc = new Funcionario(),
                func = new Funcionario();
        #endregion
        #region[ Contrutores ]
        /// <summary>
        /// The grid must exist before callBuscaCxAbertos binds a source to it, so
        /// InitializeComponent comes first; the window opens listing open cashboxes.
        /// </summary>
        public Caixa_ConsultaUI()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Caixas_Abertos, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Tela.Caixas_Abertos.logAcessou(), Tela.Caixas_Abertos);
            callBuscaCxAbertos();
        }
        #endregion
        #region[ Métodos ]

        #region[ BuscaLinq ]
        /// <summary>
        /// Passes the func field rather than a fresh Funcionario, so an employee chosen in an
        /// earlier advanced search stays in effect, while caixa falls back to 0. Example: advanced
        /// search with employee X, then quick search still filters by X.
        /// </summary>
        public void callBuscaRapida()
        {
            updateLinq(
                false, false,
                new DateTime(1900, 1, 1), new DateTime(1900, 1, 1),
                func);
        }
        private void callBuscaCxAbertos()
        {
            updateLinq(
                true, false,
                new DateTime(1900, 1, 1), new DateTime(1900, 1, 1),
                func);
        }
        private void callBuscaCxFechados()
        {
            updateLinq(
                false, true,
                new DateTime(1900, 1, 1), new DateTime(1900, 1, 1),
                func);
        }
        private void callSuperBusca(DateTime dtIni, DateTime dtFim, Int32 caixa, Funcionario func)
        {
            updateLinq(
                false, false,
                dtIni, dtFim,
                func, caixa);
        }
        /// <summary>
        /// The criteria must be stored in fields before binding, because the query is built later,
        /// when the grid asks the source for data. Each call creates a new source, which replaces
        /// the old one and triggers a new query.
        /// </summary>
        private void updateLinq(
            Boolean cxAberto,
            Boolean cxFechado,
            DateTime dtIni, DateTime dtFim,
            Funcionario func, Int32 caixa = 0)
        {
            srchCxAberto = cxAberto;
            srchCxFechado = cxFechado;
            srchDtIni = dtIni;
            srchDtFim = dtFim;

            this.caixa = caixa;
            this.func = func;

            try
            {
                gridControl.ShowLoadingPanel = true;
                LinqInstantFeedbackSource bindSource = new LinqInstantFeedbackSource();
                // Rows are keyed by their Ide property.
                bindSource.KeyExpression = "Ide";
                bindSource.GetQueryable += new EventHandler<GetQueryableEventArgs>(Linq_GetQueryable);
                bindSource.DismissQueryable += new EventHandler<GetQueryableEventArgs>(Linq_DismissQueryable);
                gridControl.ItemsSource = bindSource;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Releases the data context that Linq_GetQueryable stored in the event's Tag.
        /// </summary>
        private void Linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        private void Linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext database = new ormDataContext();

            e.QueryableSource = Financeiro_Caixa_MovBLL.list(srchCxAberto, srchCxFechado,
                srchDtIni, srchDtFim, caixa, func);

            // Kept in Tag so Linq_DismissQueryable can dispose it when the grid discards this
            // query.
            e.Tag = database;
        }
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }
        /// <summary>
        /// Runs after each asynchronous load; the status bar message is cleared whenever at least
        /// one row is visible.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;

            //Verificar Registros encontrados
            if (gridControl.VisibleRowCount == 0)
                bStatus.Content = "Nenhum registro localizado";
            else
                bStatus.Content = string.Empty;
        }
        #endregion

        #region[ Buttons Ribbon ]
        /// <summary>
        /// Requires exactly one selected row; zero or several throws, and callers show the message
        /// in the status bar.
        /// </summary>
        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um caixa");
        }
        private void callVisualizar()
        {
            try
            {
                validSelectedRow();
                // The Guid is taken from the display text of the first grid column of the selected
                // row, so that column must show the Ide; any other text makes Guid.Parse throw,
                // which is caught below.
                String strId = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                Financeiro_Caixa_Mov obj = Financeiro_Caixa_MovBLL.get(Guid.Parse(strId));
                RelCaixaMovUI ui = new RelCaixaMovUI(obj);
                ui.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void callFecharCaixa()
        {
            try
            {
                validSelectedRow();
                String strId = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                Financeiro_Caixa_Mov obj = Financeiro_Caixa_MovBLL.get(Guid.Parse(strId));
                // Called before the closing window opens, so a failing check stops the closing
                // flow and its message reaches the status bar.
                Financeiro_Caixa_MovBLL.isValidCaixaDestinoConfig(obj);

                // Passes this window to the closing window.
                CaixaUI_Fechamento ui = new CaixaUI_Fechamento(obj, this);
                ui.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Unlike the single-row actions, this works on all selected rows and prints a ticket for
        /// each of their Ides.
        /// </summary>
        private void callPrintTicketFechamento()
        {
            try
            {
                bStatus.Content = string.Empty;
                gridControl.validSelectedRows();
                TicketBLL.printTermica_FechamentoCaixa(gridControl.listIdesFromSelectedRows(), false, true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region[ Button Require ]
        private void biBuscaRapida_ItemClick(object sender, ItemClickEventArgs e)
        {
            callBuscaRapida();
        }
        private void biCxAbertos_ItemClick(object sender, ItemClickEventArgs e)
        {
            callBuscaCxAbertos();
        }
        private void biCxFechados_ItemClick(object sender, ItemClickEventArgs e)
        {
            callBuscaCxFechados();
        }
        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }
        private void biBuscaAvancada_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only ExceptionFP is caught here; other exception types leave this handler.
            try
            {
                using (Caixa_ConsultaUI_SuperBusca ui = new Caixa_ConsultaUI_SuperBusca(sbCaixa, sbFunc, sbDtIni, sbDtFim))
                {
                    // A null dialog result counts as cancelled, and the stored criteria stay
                    // unchanged.
                    if (ui.ShowDialog() ?? false)
                    {
                        // The dialog's choices are saved in the sb* fields first, so the next
                        // opening of the dialog shows them again.
                        sbCaixa = ui.selCaixa.Codigo;
                        sbFunc = ui.selFunc;
                        sbDtIni = ui.dtAberturaIN;
                        sbDtFim = ui.dtAberturaFN;
                        callSuperBusca(sbDtIni, sbDtFim, sbCaixa, sbFunc);
                    }
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void biVisualizar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callVisualizar();
        }
        private void biFecharCaixa_ItemClick(object sender, ItemClickEventArgs e)
        {
            callFecharCaixa();
        }
        private void biRelFechamento_ItemClick(object sender, ItemClickEventArgs e)
        {
            callPrintTicketFechamento();
        }
        #endregion

        #endregion
    }
}
