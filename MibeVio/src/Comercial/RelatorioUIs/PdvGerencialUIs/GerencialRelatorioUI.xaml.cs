/*
 * Lets the user pick a management report for a PDV cash movement and then runs it. The grid is
 * filled from Relatorios_GerenciaisBLL.getList and its first row is focused. The Select button, a
 * double click and Enter all go through selectedRowDataGrid. That method turns the first column of
 * the single selected row into a TIPO_RELATORIO_GERENCIAL, closes the window and dispatches on the
 * type in callPrintRelGerenciais. The cancelled-items report prints directly from caixa_Mov when
 * permitted; otherwise only solicitarSenhaPDV is set, for the opener to read after the window
 * closes.
 */
using BLL;
using Entity;
using MibeVio;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using static MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs.Relatorios_Gerenciais;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpf.WindowsUI;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs
{
    /// <summary>
    /// Interaction logic for GerencialRelatorioUI.xaml
    /// </summary>
    public partial class GerencialRelatorioUI : DevExpress.Xpf.Core.DXWindow
    {

        /// <summary>
        /// Set to true only when the cancelled-items report is refused for lack of permission.
        /// </summary>
        public bool solicitarSenhaPDV = false;
        /// <summary>
        /// Holds the report chosen in selectedRowDataGrid, so the opener can read it after Close.
        /// </summary>
        public TIPO_RELATORIO_GERENCIAL tipoRelatorio;
        /// <summary>
        /// Passed only to the cancelled-items ticket; the other reports do not receive it.
        /// </summary>
        private Financeiro_Caixa_Mov caixa_Mov;
        private Entity.Keys.TIPO tipoKey;

        public GerencialRelatorioUI(Financeiro_Caixa_Mov caixa_Mov, Entity.Keys.TIPO tipoKey)
        {
            this.tipoKey = tipoKey;
            this.initializeWindow();
            this.caixa_Mov = caixa_Mov;
        }
        private void initializeWindow()
        {
            InitializeComponent();
            this.preencheListRelatorios();
            this.setFocoPrimeiraLinhaGrid();
        }
        private void setFocoPrimeiraLinhaGrid()
        {
            this.gridControl.Focus();
            // Selecting row 0 up front lets Enter or the Select button work without a click, since
            // selectedRowDataGrid needs exactly one selected row.
            this.gridControl.View.MoveFirstRow();
            this.gridControl.SelectItem(0);
        }
        private void preencheListRelatorios()
        {
            this.gridControl.ItemsSource = Relatorios_GerenciaisBLL.getList();
        }
        private void selectedRowDataGrid()
        {
            try
            {
                // Zero or several selected rows end with a warning, and no report runs.
                if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // Takes the display text of column 0 of the selected row as the report code. For
                // example, "4" maps to ITENS_CANCELADOS, since the enum starts at 1 and counts up.
                // Non-numeric text makes int.Parse throw, which lands in the general catch.
                string codigoRelatorio = this.gridControl.GetCellDisplayText(int.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[0]).ToString();

                // The window closes before the report runs, so report windows and prints happen
                // after it is gone.
                this.Close();
                // Enum.ToObject does not check that the number is defined, so a code outside 1 to
                // 7 still yields a value and falls to the last branch of callPrintRelGerenciais.
                tipoRelatorio = (TIPO_RELATORIO_GERENCIAL)Enum.ToObject(typeof(TIPO_RELATORIO_GERENCIAL), int.Parse(codigoRelatorio));
                this.callPrintRelGerenciais(tipoRelatorio);
            }
            catch (ExceptionFP exceptionFp)
            {
                this.mensagemPdv(exceptionFp.getExceptionMessage(), MessageBoxImage.Warning);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.getExceptionMessage());
            }
        }
        private void callPrintRelGerenciais(TIPO_RELATORIO_GERENCIAL tipo)
        {
            try
            {
                if (tipo.Equals(TIPO_RELATORIO_GERENCIAL.ITENS_CANCELADOS))
                {
                    // The boolean permission check turns a refusal into the flag below instead of
                    // an error message.
                    if (CommonBLL.valPermissaoBool(Tela.Rel_Item_Cancelado_PDV, Tipo.PDV))
                    {
                        LogBLL.save(Tipo.PDV, Tela.Rel_Item_Cancelado_PDV.logAcessou(), Tela.Rel_Item_Cancelado_PDV);
                        TicketBLL.printTermica_ItensCancelados(this.caixa_Mov);
                    }
                    else
                    {
                        // No message is shown here; the caller decides what to do with
                        // solicitarSenhaPDV.
                        solicitarSenhaPDV = true;
                        this.Close();
                    }
                }
                else if(tipo.Equals(TIPO_RELATORIO_GERENCIAL.RESUMO_PRODUTOS_VENDIDOS))
                {
                    ResumoProdutoVendidoRelatorioUI w = new ResumoProdutoVendidoRelatorioUI(this.tipoKey);
                    w.ShowDialog();
                }
                else
                {
                    // Every other type goes here with the type itself, including any undefined
                    // code.
                    ResumoNotaEntregaRelatorioUI w = new ResumoNotaEntregaRelatorioUI(tipo, this.tipoKey);
                    w.ShowDialog();
                }
            }
            catch (ExceptionFP exceptionFp)
            {
                this.mensagemPdv(exceptionFp.getExceptionMessage(), MessageBoxImage.Warning);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.getExceptionMessage());
            }
        }

        /// <summary>
        /// Shows msg with an empty caption and an OK button, owned by the window hosting this
        /// control, and returns true only for an OK result.
        /// </summary>
        private bool mensagemPdv(string msg, MessageBoxImage img = MessageBoxImage.None)
        {
            MessageBoxResult response = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, msg, MessageBoxButton.OK, img, MessageBoxResult.None, MessageBoxOptions.None);
            return response == MessageBoxResult.OK;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                // Marking Return handled in the preview phase keeps the grid from acting on it, so
                // Enter only runs the selection.
                e.Handled = true;
                this.selectedRowDataGrid();
            }
        }

    }

    /// <summary>
    /// Row item for the report grid: a report type and its display name.
    /// </summary>
    public class Relatorios_Gerenciais
    {
        public enum TIPO_RELATORIO_GERENCIAL
        {
            [System.ComponentModel.Description("Resumo de notas emitidas")]
            RESUMO_NOTAS_EMITIDAS = 1,

            [System.ComponentModel.Description("Resumo de notas emitidas por forma de pagamento")]
            RESUMO_NOTAS_POR_FORMA_PAGAMENTO,

            [System.ComponentModel.Description("Resumo diario de notas emitidas por forma pagamento")]
            RESUMO_DIARIO_NOTAS_POR_FORMA_PAGAMENTO,

            [System.ComponentModel.Description("Itens cancelados")]
            ITENS_CANCELADOS,

            [System.ComponentModel.Description("Relatório de entregas resumido")]
            ENTREGA_RESUMIDO,

            [System.ComponentModel.Description("Relatório de entregas detalhado")]
            ENTREGA_DETALHADO,

            [System.ComponentModel.Description("Resumo de produtos vendidos")]
            RESUMO_PRODUTOS_VENDIDOS
        }

        public Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL tipo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// The numeric code as text; ENTREGA_DETALHADO, for example, gives "6".
        /// </summary>
        public string getCodigo { get { return ((int)tipo).ToString(); } }
    }

    public static class Relatorios_GerenciaisBLL
    {
        /// <summary>
        /// Nome comes from toStringDescription. Rows follow this list order rather than enum order,
        /// so produtos vendidos (7) comes before the two entrega reports (5, 6).
        /// </summary>
        public static List<Relatorios_Gerenciais> getList()
        {
            List<Relatorios_Gerenciais> list = new List<Relatorios_Gerenciais>();
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_EMITIDAS, Nome = TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_EMITIDAS.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_POR_FORMA_PAGAMENTO, Nome = TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_POR_FORMA_PAGAMENTO.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.RESUMO_DIARIO_NOTAS_POR_FORMA_PAGAMENTO, Nome = TIPO_RELATORIO_GERENCIAL.RESUMO_DIARIO_NOTAS_POR_FORMA_PAGAMENTO.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.ITENS_CANCELADOS, Nome = TIPO_RELATORIO_GERENCIAL.ITENS_CANCELADOS.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.RESUMO_PRODUTOS_VENDIDOS, Nome = TIPO_RELATORIO_GERENCIAL.RESUMO_PRODUTOS_VENDIDOS.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.ENTREGA_RESUMIDO, Nome = TIPO_RELATORIO_GERENCIAL.ENTREGA_RESUMIDO.toStringDescription() });
            list.Add(new Relatorios_Gerenciais() { tipo = TIPO_RELATORIO_GERENCIAL.ENTREGA_DETALHADO, Nome = TIPO_RELATORIO_GERENCIAL.ENTREGA_DETALHADO.toStringDescription() });

            return list;
        }
    }
}
